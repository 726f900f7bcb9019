/*
 * Transaction scope options Required 0, RequiresNew 1 and Suppress 2.
 */
namespace Calnetro.Core.Core.Cross.Db
{
    public enum DBTransactionScopeOption
    {
        Required=0,
        RequiresNew=1,
        Suppress=2
    }
}
