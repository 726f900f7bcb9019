/*
 * Supplies the app's fixed namespace and resource paths. App registers it as the IAppConstants
 * singleton.
 */
using Calnetro.Core;

namespace LanreRo.Core
{
	public class LanreRoConstants : IAppConstants
	{
		public string GeneralNamespace
		{
			get { return "LanreRo"; }
		}
		public string RootFolderForResources
		{
			get { return "LanreRoRes/text"; }
		}

		public string ResourceFileName
		{
			get { return "strings"; }
		}

		public string ConfigLocation
		{
			// A path under ResourcesFolder, pointing to the dev configuration file.
			get { return "LanreRoRes/config.dev.xml"; }
		}

		public string ResourcesFolder
		{
			get { return "LanreRoRes"; }
		}
	}
}
