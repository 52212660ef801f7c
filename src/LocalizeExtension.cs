/*
 * XAML markup extension and static helpers that look up a localized string by key. The first
 * lookup against an assembly scans its embedded ".resources" streams once and caches a
 * ResourceManager for each stream. Each one is cached under "AssemblyName.ShortName" and also
 * under the bare short name. GetResourceManager brings the requested name into the ".Resources"
 * form, then tries the qualified key before the bare one. ProvideValue passes Localizer's Context
 * and Culture on unchanged, so these must be set before any XAML using the extension is loaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Markup;
using System.Globalization;
namespace LCARS_Terminal
{
	public class LocalizeExtension : MarkupExtension
	{
		/// <summary>
		/// Shared across all assemblies; a bare short name seen a second time is removed rather
		/// than overwritten, so the qualified key is then the only way to reach either resource.
		/// </summary>
		private static readonly IDictionary<string, ResourceManager> RESOURCE_MANAGER_CACHE =
			new Dictionary<string, ResourceManager>();

		/// <summary>
		/// Assemblies already scanned, so each one's manifest is read only once.
		/// </summary>
		private static readonly HashSet<Assembly> KNOWN_ASSEMBLIES =
			new HashSet<Assembly>();

		public const string RESOURCE_EXTENSION = ".Resources";

		private const string RESOURCEFILE_EXTENSION = ".resources";
		private const string RESXFILE_EXTENSION = ".resx";

		private string key;
		private string resourceName;
		public LocalizeExtension(string key, string resourceName)
		{
			this.key = key;
			this.resourceName = resourceName;
		}
		public LocalizeExtension(string key) {
			this.key = key;
		}
		[ConstructorArgument("key")]
		public string Key
		{
			get { return key; }
			set { key = value; }
		}
		[ConstructorArgument("resourceName")]
		public string ResourceName
		{
			get { return resourceName; }
			set { resourceName = value; }
		}
		/// <summary>
		/// Without a ResourceName the texts come from "Resources", as Localizer takes them.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Substring(1) drops the leading dot, giving "Resources".
			return GetResourceValue(resourceName ?? RESOURCE_EXTENSION.Substring(1), key, Localizer.Context, Localizer.Culture);
		}
		public static object GetResourceValue(string resourceName, string resourceKey, Type targetType, CultureInfo cultureInfo) {
			ArgumentChecker.CheckNotNull(resourceName, "resourceName");
			ArgumentChecker.CheckNotNull(resourceKey, "resourceKey");
			ArgumentChecker.CheckNotNull(targetType, "targetType");
			ArgumentChecker.CheckNotNull(cultureInfo, "cultureInfo");
			Assembly targetAssembly = targetType.Assembly;
			ResourceManager resourceManager = GetResourceManager(resourceName, targetAssembly);
			if(resourceManager == null) {
				Logger.Error("Unable to reosource manager by resource name: {0}", resourceName);
				throw new MissingManifestResourceException("No valid resource manager found. Please ensure, that you have added only resources embedded as static assembly manifest resources, have add the .Resources extension to the resource file name and used no culture specification." + resourceName + ".");
			}
			try
			{
				// ResourceManager.GetString returns null when the key is absent, and callers get
				// that null.
				return resourceManager.GetString(resourceKey, cultureInfo);
			}
			catch (Exception exc){
				Logger.Exception(exc, "get localized string failed. Key: {0}; Assembly: {1}", resourceKey, resourceName);
				// A bare throw rethrows the exception with its original stack trace after it is
				// logged.
				throw;
			}
		}

		public static ResourceManager GetResourceManager(string resourceName, Assembly assembly)
		{
			ArgumentChecker.CheckNotNull(resourceName, "resourceName");
			ArgumentChecker.CheckNotNull(assembly, "targetAssembly");

			CreateResourceManagersFromAssembly(assembly);

			// Example: "Texts.resx" becomes "Texts" and then "Texts.Resources";
			// "Texts.Resources.resources" becomes "Texts.Resources".
			if (resourceName.EndsWith(RESXFILE_EXTENSION))
			{
				resourceName = resourceName.Substring(0, resourceName.Length - RESXFILE_EXTENSION.Length);
			}
			if (resourceName.EndsWith(RESOURCEFILE_EXTENSION))
			{
				resourceName = resourceName.Substring(0, resourceName.Length - RESOURCEFILE_EXTENSION.Length);
			}
			if (!resourceName.EndsWith(RESOURCE_EXTENSION))
			{
				resourceName += RESOURCE_EXTENSION;
			}

			string assemblyName = assembly.GetName().Name + ".";
			// The qualified key is tried first, so the target assembly's own resource wins over a
			// bare name that another scanned assembly may have registered.
			if (RESOURCE_MANAGER_CACHE.ContainsKey(assemblyName + resourceName))
			{
				return RESOURCE_MANAGER_CACHE[assemblyName + resourceName];
			}
			else if (RESOURCE_MANAGER_CACHE.ContainsKey(resourceName))
			{
				return RESOURCE_MANAGER_CACHE[resourceName];
			}
			else
			{
				return null;
			}
		}

		public static void CreateResourceManagersFromAssembly(Assembly assembly)
		{
			ArgumentChecker.CheckNotNull(assembly, "assembly");
			if(KNOWN_ASSEMBLIES.Contains(assembly))
				return;
			string assemblyName = assembly.GetName().Name + ".";
			string[] resourceNames = assembly.GetManifestResourceNames();
			foreach(string resourceName in resourceNames){
				if(resourceName.EndsWith(RESOURCEFILE_EXTENSION)){
					string baseName = resourceName.Substring(0, resourceName.Length - RESOURCEFILE_EXTENSION.Length);
					// Strips the ".Resources" suffix before looking for the namespace dot, so
					// "App.Lang.Texts.Resources" reduces to "Texts.Resources"; a shorter name such as
					// "App.g" stays whole.
					int namespaceSplitIndex = baseName.Length < RESOURCE_EXTENSION.Length ? -1 : baseName.Substring(0, baseName.Length - RESOURCE_EXTENSION.Length).LastIndexOf('.');
					string reducedResourceName = namespaceSplitIndex < 0 ? baseName : baseName.Substring(namespaceSplitIndex + 1);
					// The base name is the full manifest name without ".resources", which is the
					// form ResourceManager expects.
					ResourceManager rm = new ResourceManager(baseName, assembly);
					RESOURCE_MANAGER_CACHE.Add(assemblyName + reducedResourceName, rm);
					if(RESOURCE_MANAGER_CACHE.ContainsKey(reducedResourceName)){
						RESOURCE_MANAGER_CACHE.Remove(reducedResourceName);
					} else
					{
						RESOURCE_MANAGER_CACHE.Add(reducedResourceName, rm);
					}
				}
			}
			KNOWN_ASSEMBLIES.Add(assembly);
		}
	}
}
