/*
 * These tests check Localizer and LocalizeExtension against the test assembly's own resources.
 * They cover formatting and missing keys, resolving a resource manager by name, markup-extension
 * lookup, and the internal Terminal_Base_Resources class, which is read through reflection.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using LCARS_Terminal;
using Xunit;

namespace LCARS_Terminal.Tests
{
    // The test assembly plays the calling application: its Resources/Resources.resx is the
    // "Resources" that Localizer reads, Resources/Texts.Resources.resx a second named resource, and
    // the project file's App.g.resources a short-named one that every scan must pass over.
    public class LocalizationTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the static Context and Culture are reset
        /// before every one.
        /// </summary>
        public LocalizationTests()
        {
            Localizer.Context = typeof(LocalizationTests);
            // The invariant culture makes lookups hit the neutral resx, whatever the machine's
            // culture is.
            Localizer.Culture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void GetFormatsOnlyWhenGivenArgumentsAndGivesEmptyForAMissingKey()
        {
            // "Greeting" holds "Hello {0}": it is formatted only when an argument is given, and
            // returned unformatted otherwise.
            Assert.Equal("Hello World", Localizer.Get("Greeting", "World"));
            Assert.Equal("Hello {0}", Localizer.Get("Greeting"));
            Assert.Equal("", Localizer.Get("NoSuchKey"));
        }

        [Fact]
        public void GetResourceManagerTakesTheNameWithOrWithoutItsExtension()
        {
            Assembly assembly = typeof(LocalizationTests).Assembly;
            ResourceManager texts = LocalizeExtension.GetResourceManager("Texts", assembly);
            Assert.Equal("Hi", texts.GetString("Greeting", CultureInfo.InvariantCulture));
            // The names "Texts", "Texts.resx", "Texts.resources" and "Texts.Resources" all resolve
            // to the very same ResourceManager instance.
            Assert.Same(texts, LocalizeExtension.GetResourceManager("Texts.resx", assembly));
            Assert.Same(texts, LocalizeExtension.GetResourceManager("Texts.resources", assembly));
            Assert.Same(texts, LocalizeExtension.GetResourceManager("Texts.Resources", assembly));
            // An unknown name gives null here, while GetResourceValue throws
            // MissingManifestResourceException for it.
            Assert.Null(LocalizeExtension.GetResourceManager("Missing", assembly));
            Assert.Throws<MissingManifestResourceException>(() => LocalizeExtension.GetResourceValue("Missing", "Greeting", typeof(LocalizationTests), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ProvideValueReadsResourcesUnlessGivenAResourceName()
        {
            // Without a resource name the extension reads "Resources"; with "Texts" it reads that
            // resource instead, and a null service provider is accepted in both cases.
            Assert.Equal("Hello {0}", new LocalizeExtension("Greeting").ProvideValue(null));
            Assert.Equal("Hi", new LocalizeExtension("Greeting", "Texts").ProvideValue(null));
        }

        [Fact]
        public void TerminalBaseResourcesGivesTheTextsOfItsDocComments()
        {
            // The class is internal, so its static properties are reached through reflection with
            // NonPublic and Static.
            Type resources = typeof(Localizer).Assembly.GetType("LCARS_Terminal.Resources.Terminal_Base_Resources");
            Func<string, object> text = name => resources.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            Assert.Equal("Digits & Backlight", text("Digits"));
            Assert.Equal("", text("SplashDefault"));
        }
    }
}
