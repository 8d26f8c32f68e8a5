/*
 * Checks that the first VGLib becomes VGLib.vgLib on its first frame, copies the bundle identifier
 * and sets 60 frames per second, while a later copy leaves vgLib unchanged and never gets a
 * packageName.
 */
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void FirstVGLibStartsAndLaterCopiesAreDestroyed()
    {
        VGLib vg = Scene.Build("demo", Scene.Url);
        Engine.Run(0);
        Assert.Same(vg, VGLib.vgLib);
        Assert.Equal(Application.bundleIdentifier, vg.packageName);
        Assert.Equal(60, Application.targetFrameRate);

        VGLib second = new GameObject().AddComponent<VGLib>();
        Engine.Run(0);
        Assert.Same(vg, VGLib.vgLib);
        Assert.Null(second.packageName);
    }
}
