using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources2
{
	private static ResourceManager resourceManager;
	private static CultureInfo culture;
	internal Resources2()
	{
	}
	//Gets the cached resource manager, creating it on first use
	internal static ResourceManager GetResourceManager()
	{
		if (object.ReferenceEquals(resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(StringResources.DecodeString(-557462250), typeof(Resources2).Assembly);
			resourceManager = manager;
		}
		return resourceManager;
	}
	//Gets the culture used for resource lookups
	internal static CultureInfo GetCulture()
	{
		return culture;
	}
	//Sets the culture used for resource lookups
	internal static void SetCulture(CultureInfo value)
	{
		culture = value;
	}
}
