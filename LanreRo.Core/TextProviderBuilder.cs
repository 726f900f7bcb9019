/*
 * Builds the MvvmCross JSON text provider from the values in Constants.
 */
using System.Collections.Generic;
using Calnetro.Core;
using MvvmCross.Plugins.JsonLocalization;

namespace LanreRo.Core
{
	/// <summary>
	/// JSON texts under RootFolderForResources/&lt;language&gt;/, one file named ResourceFileName.
	/// </summary>
	public class TextProviderBuilder : MvxTextProviderBuilder
	{
		public TextProviderBuilder() : base(Constants.Instance.GeneralNamespace, Constants.Instance.RootFolderForResources)
		{
		}

		protected override IDictionary<string, string> ResourceFiles
		{
			// Maps the single resource name to a file of the same name, so all texts for a
			// language come from that one file.
			get { return new Dictionary<string, string> { { Constants.Instance.ResourceFileName, Constants.Instance.ResourceFileName } }; }
		}
	}
}
