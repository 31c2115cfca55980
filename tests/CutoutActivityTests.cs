/*
 * Checks with xUnit that CutoutActivity takes its name, background, bundle URL and levels from a
 * StartCutoutActivityPayload built by Payload. It also checks that a payload with no bundle paths
 * makes the constructor throw ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using Core.Utils;
using CYDAVIK.Puzzles.V1.Cutout;
using Xunit;

public class CutoutActivityTests
{
    /// <summary>
    /// Fixes the activity name and background path, so each test varies only the bundle paths and
    /// the levels.
    /// </summary>
    private static StartCutoutActivityPayload<CutoutLevel> Payload(Dictionary<string, string> bundlePaths, Dictionary<string, CutoutLevel> levels)
    {
        return new StartCutoutActivityPayload<CutoutLevel>
        {
            m_engineInfo = new CutoutEngineInfo<CutoutLevel>
            {
                m_activityInfo = new ActivityInfo { m_name = "Farm Cutout" },
                m_contentInfo = new CutoutContentInfo<CutoutLevel> { m_backgroundImagePath = "Puzzles/Backgrounds/farm.png", m_levelInfo = levels },
                m_unityBundleInfo = new UnityBundleInfo { m_bundlePaths = bundlePaths }
            }
        };
    }

    [Fact]
    public void ActivityKeepsWhatItsPayloadGives()
    {
        Dictionary<string, CutoutLevel> levels = new Dictionary<string, CutoutLevel> { { "1", new CutoutLevel() }, { "2", new CutoutLevel() } };
        CutoutActivity activity = new CutoutActivity(Payload(new Dictionary<string, string> { { "farm", "bundles/farm.unity3d" }, { "zoo", "bundles/zoo.unity3d" } }, levels));
        Assert.Equal("Farm Cutout", activity.m_puzzleName);
        // The expected value is "farm", not the full "Puzzles/Backgrounds/farm.png" that the
        // payload holds.
        Assert.Equal("farm", activity.m_backgroundImagePath);
        // With two bundle entries, the test expects the path of the "farm" entry, not that of
        // "zoo".
        Assert.Equal("bundles/farm.unity3d", activity.m_bundleUrl);
        // Assert.Same demands the very level object from the payload, not a copy.
        Assert.Same(levels["2"], activity.m_levels["2"]);
        Assert.Equal(2, activity.m_levels.Count);
        Assert.Equal(2, activity.m_numberOfLevels);
    }

    [Fact]
    public void PayloadWithoutBundlePathsThrows()
    {
        // Empty bundle paths, with empty levels too, must make the constructor throw
        // ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => new CutoutActivity(Payload(new Dictionary<string, string>(), new Dictionary<string, CutoutLevel>())));
    }
}
