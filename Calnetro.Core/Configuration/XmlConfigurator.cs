/*
 * Reads an XML text resource once, at construction, and uses the parsed document in two ways.
 * ConfigureBindings registers service-to-implementation pairs in the MvvmCross IoC container, and
 * Configure sets the properties of an existing object from an element named after its type's full
 * name. Text values pass through a placeholder processor, which is resolved on first use, before
 * they are assigned. A load or parse failure is tracked and rethrown; a bad bind entry or property
 * is tracked and skipped while the rest still apply.
 */
using MvvmCross.Platform.Platform;
using MvvmCross.Platform;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Calnetro.Dbc;
using Calnetro.Core.Core;
using static Calnetro.Core.Core.Resolver;
using Calnetro.Core.PCLSupport;

namespace Calnetro.Core.Configuration
{
    using Mvx = MvvmCross.Platform.Mvx; // Calnetro.Core.Mvx, a namespace, would hide the class

    public class XmlConfigurator : IConfigurator
    {
        private readonly IMvxResourceLoader _resourceLoader;

        private string ConfigXml { get; set; } 

        private XDocument Config { get; set; }

        private IPropertyPlaceholder _propertyPlaceholder = null;

        private IPropertyPlaceholder PropertyPlaceholder
        {
            get
            {
                if (_propertyPlaceholder == null)
                {
                    _propertyPlaceholder = CurrentResolver.Resolve<IPropertyPlaceholder>();
                }
                return _propertyPlaceholder;
            }
        }

		public XmlConfigurator (IMvxResourceLoader resourceLoader)
		{
		    _resourceLoader = resourceLoader;
            try
            {
                ConfigXml = _resourceLoader.GetTextResource(Constants.Instance.ConfigLocation);
                Config = XDocument.Parse(ConfigXml);
            }
            catch (Exception exc)
            {
                CalnetroEventHandler.CurrentHandler.Track (exc);
                throw;
            }
		}

        /// <summary>
        /// A missing bindings element makes this chain throw outside the per-entry catch, so that
        /// exception reaches the caller.
        /// </summary>
        public void ConfigureBindings()
        {
            var bindings = Config.Root
                .Element("bindings")
                .Elements("bind");
            foreach (var bind in bindings)
            {
                try
                {
                    // A bind lacking a service or to attribute throws here; the catch below tracks
                    // it and moves on to the next entry.
                    var srctype = bind.Attribute("service").Value;
                    var dsttype = bind.Attribute("to").Value;
                    // Type.GetType returns null for a name it cannot find, and it finds plain full
                    // names only in the calling assembly or mscorlib, so types elsewhere need
                    // assembly-qualified names.
                    Type service = Type.GetType(srctype);
                    Type implement = Type.GetType(dsttype);
                    if (service == null ||
                        implement == null)
                    {
                        var message = string.Format("Unable to load type {0} for {1}", bind.Attribute("service").Value,
                            bind.Attribute("to").Value);
                        CalnetroEventHandler.CurrentHandler.Track(message, CalnetroEventType.Diagnostic);
                        // This throw is caught below. One bad bind entry skips that entry only,
                        // without failing the caller.
                        throw new ArgumentNullException(message);
                    }

                    var singletonAttribute = bind.Attribute("singleton");
                    // Only the exact text "true" selects a singleton; "True", "1" or no attribute
                    // fall through to RegisterType.
                    if (singletonAttribute != null &&
                        singletonAttribute.Value == "true")
                    {
                        CalnetroEventHandler.CurrentHandler.Track(string.Format("Registering {0}", service.FullName), CalnetroEventType.Diagnostic);
                        // The factory defers construction to the first resolve; implement is
                        // declared inside the loop, so each lambda keeps its own type.
                        Mvx.RegisterSingleton(service, () => {
                            return Mvx.IocConstruct(implement);
                        });
                    }
                    else
                    {
                       Mvx.RegisterType(service, implement);
                    }
                }
                catch (Exception exc)
                {
                    CalnetroEventHandler.CurrentHandler.Track(exc);
                }
            }
        }

        public void Configure(object obj)
        {
            Type objType = obj.GetType();
            XElement objectConfig;
            try
            {
                // Matches an element anywhere under objects whose name is the full type name, e.g.
                // <Calnetro.Core.Localization.LanguageProvider>. No match, several matches or no
                // objects element all end in the catch and leave obj unchanged.
                objectConfig = Config.Root.Element("objects").Descendants().Single(x => x.Name == objType.FullName);
            }
            catch
            {
                CalnetroEventHandler.CurrentHandler.Track(
                   "No object binding found for '" + objType.FullName + "'",
                   CalnetroEventType.Diagnostic);
                return;
            } 
                
            foreach (var property in objectConfig.Elements("property"))
            {
                try
                {
                    // The name must match a public property. An unknown name gives null here; the
                    // resulting exception is tracked and only this property is skipped.
                    System.Reflection.PropertyInfo info = objType.GetProperty(property.Attribute("name").Value);
                    // Cases are tried in order, and string comes first because it also counts as a
                    // class. Enums, decimals, other structs and non-Dictionary generics match no
                    // case and are skipped without a trace.
                    if (info.PropertyType == typeof(string))
                    {
                        info.SetValue(obj, PropertyPlaceholder.ProcessProperty(property.Element("value").Value), null);
                    }
                    else if (info.PropertyType.IsPrimitive())
                    {
                        // The invariant culture makes "1.5" parse as 1.5 for a double whatever the
                        // device locale; text that cannot convert throws, is tracked and leaves
                        // the property unchanged.
                        var val = System.Convert.ChangeType(PropertyPlaceholder.ProcessProperty(property.Element("value").Value), info.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
                        info.SetValue(obj, val, null);
                    }
                    else if (info.PropertyType.IsGenericType())
                    {
                        // currently only Dictionary is supported
                        if (info.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.Dictionary<,>))
                        {
                            var dictionaryType = typeof(System.Collections.Generic.Dictionary<,>);
                            var dictArgs = info.PropertyType.GetGenericArguments();
                            // Entries go in through the non-generic IDictionary as string keys and
                            // processed string values. A key or value type that cannot hold a
                            // string, or a duplicate key, throws and leaves the property unset.
                            // Keys skip the placeholder.
                            var dict = (IDictionary)Activator.CreateInstance(dictionaryType.MakeGenericType(dictArgs));

                            foreach (var el in property.Descendants("entry"))
                            {
                                dict.Add(el.Element("key").Value, PropertyPlaceholder.ProcessProperty(el.Element("value").Value));
                            }
                            info.SetValue(obj, dict, null);
                        }
                    }
                    else if (info.PropertyType.IsClass())
                    {
                        // The XML value is ignored here: a class property gets a new
                        // container-built instance, and an interface property below gets the
                        // registered service.
                        info.SetValue(obj, Mvx.IocConstruct(info.PropertyType), null);
                    }
                    else if (info.PropertyType.IsInterface())
                    {
                        info.SetValue(obj, Mvx.Resolve(info.PropertyType),null);
                    }
                }
                catch (Exception exc)
                {
                    CalnetroEventHandler.CurrentHandler.Track(exc);
                }
            }
        }

	}
}
