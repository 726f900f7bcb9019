// Stand-in replacement for MvvmCross Localization and the JsonLocalization plugin, written from this project's callers.
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using Newtonsoft.Json;

namespace MvvmCross.Localization
{
	public interface IMvxTextProvider
	{
		string GetText(string namespaceKey, string typeKey, string name);
	}

	public interface IMvxLanguageBinder
	{
		string GetText(string entryKey);
	}

	/// <summary>Looks texts up in the registered IMvxTextProvider; a missing text gives the key itself.</summary>
	public class MvxLanguageBinder : IMvxLanguageBinder
	{
		readonly string _namespaceKey, _typeKey;

		public MvxLanguageBinder(string namespaceKey, string typeKey)
		{
			_namespaceKey = namespaceKey;
			_typeKey = typeKey;
		}

		public string GetText(string entryKey)
		{
			IMvxTextProvider provider;
			var text = Mvx.TryResolve(out provider) ? provider.GetText(_namespaceKey, _typeKey, entryKey) : null;
			return text ?? entryKey;
		}
	}
}

namespace MvvmCross.Plugins.JsonLocalization
{
	using MvvmCross.Localization;

	public interface IMvxTextProviderBuilder
	{
		void LoadResources(string whichLocalisationFolder);
	}

	/// <summary>Texts from flat JSON objects, keyed by namespace|type|name; later loads replace earlier texts key by key.</summary>
	public class MvxJsonDictionaryTextProvider : IMvxTextProvider
	{
		readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

		static string Key(string namespaceKey, string typeKey, string name) => namespaceKey + "|" + typeKey + "|" + name;

		public void Load(string namespaceKey, string typeKey, string json)
		{
			var entries = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
			lock (_texts)
				foreach (var entry in entries)
					_texts[Key(namespaceKey, typeKey, entry.Key)] = entry.Value;
		}

		public string GetText(string namespaceKey, string typeKey, string name)
		{
			lock (_texts)
				return _texts.TryGetValue(Key(namespaceKey, typeKey, name), out var text) ? text : null;
		}
	}

	/// <summary>
	/// Reads &lt;root&gt;/[&lt;folder&gt;/]&lt;file&gt;.json through IMvxResourceLoader for every ResourceFiles entry (type key to file name).
	/// The neutral folder ("") is loaded on construction; a file that cannot be read is skipped.
	/// </summary>
	public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
	{
		readonly string _generalNamespaceKey, _rootFolderForResources;
		readonly MvxJsonDictionaryTextProvider _provider = new MvxJsonDictionaryTextProvider();

		protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
		{
			_generalNamespaceKey = generalNamespaceKey;
			_rootFolderForResources = rootFolderForResources;
			LoadResources(string.Empty);
		}

		protected abstract IDictionary<string, string> ResourceFiles { get; }

		public IMvxTextProvider TextProvider => _provider;

		public void LoadResources(string whichLocalisationFolder)
		{
			var loader = Mvx.Resolve<IMvxResourceLoader>();
			foreach (var file in ResourceFiles)
			{
				var path = _rootFolderForResources + "/" + (string.IsNullOrEmpty(whichLocalisationFolder) ? "" : whichLocalisationFolder + "/") + file.Value + ".json";
				string json;
				try
				{
					json = loader.GetTextResource(path);
				}
				catch (Exception)
				{
					continue;
				}
				if (json != null)
					_provider.Load(_generalNamespaceKey, file.Key, json);
			}
		}
	}
}
