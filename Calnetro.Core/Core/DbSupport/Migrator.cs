using System;
using System.Collections.Generic;

namespace Calnetro.Core.Core.DbSupport
{
    /// <summary>
    /// Schema steps by version. DoIt runs, in ascending order, the steps above the stored schema
    /// version; each step records its version itself.
    /// </summary>
    public class Migrator
    {
        private readonly SortedDictionary<int, Func<bool>> _steps = new SortedDictionary<int, Func<bool>>();

        public static Migrator Instance { get; } = new Migrator();

        public void Add(int version, Func<bool> step)
        {
            _steps[version] = step;
        }

        public void DoIt()
        {
            var current = Resolver.CurrentResolver.Resolve<ISchemaVersionProvider>().GetVersion();
            foreach (var step in _steps)
            {
                if (step.Key > current && !step.Value())
                {
                    throw new InvalidOperationException("Schema step " + step.Key + " failed");
                }
            }
        }
    }
}
