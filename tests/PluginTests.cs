/*
 * Checks how the plug-in keeps its settings in the shared WSConfigurationPluginManager instance,
 * and the update addresses it builds. Tests run one at a time because they all share that
 * configuration.
 */
using System;
using System.Drawing;
using ElraRix.Configuration;
using ElraRix.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    private readonly WSSelsatiaPlugin plugin = new WSSelsatiaPlugin();

    [Fact]
    public void ActivatedIsKeptForTheNextInstance()
    {
        plugin.Activated = false;
        // A fresh instance reads Activated from the same stored section.
        Assert.False(new WSSelsatiaPlugin().Activated);
    }

    [Fact]
    public void NoSectionOfThisVersionGivesTheDefaultsUntilSet()
    {
        // With no section, or with a section of another version, the stored values are ignored.
        // Activated then reads true and LastWindowPosition null until the plug-in writes them
        // again.
        foreach (WSPluginSection section in new[] { null, new WSPluginSection(new Version(1, 0, 0, 4)) })
        {
            section?.AddParameterAsAttibute("Activated", "False");
            section?.AddParameterAsAttibute("LastWindowPosition", "1;2;3;4");
            WSConfigurationPluginManager.GetInstance.SetSection(plugin.CFGSectionName, section);
            Assert.True(plugin.Activated);
            Assert.Null(plugin.LastWindowPosition);
        }
        plugin.Activated = false;
        Assert.False(plugin.Activated);
    }

    [Fact]
    public void LastWindowPositionIsReadBack()
    {
        plugin.LastWindowPosition = new RectangleF(10.5f, 20, 640, 480);
        // The fractional 10.5 must survive the round trip through the stored text.
        Assert.Equal(new RectangleF(10.5f, 20, 640, 480), new WSSelsatiaPlugin().LastWindowPosition);
    }

    [Fact]
    public void UpdateAddresses()
    {
        // Version 6.1 becomes the "61" folder in the address.
        Assert.Equal("https://www.elrarix.example/release/ELRARIX/61_Plugins/Selsatia/Selsatia.xml", plugin.VersionInfoURL(new Version(6, 1)));
        Assert.Equal("https://www.elrarix.example/release/ELRARIX/61_Plugins/Selsatia/Selsatia.plug", plugin.PackageURL(new Version(6, 1)));
    }
}
