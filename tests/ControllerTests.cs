/*
 * Checks two utilities: a Controller<ControllerState> that keeps one state per level and reads
 * back the state of the highest level set, and ComponentCacheTool's GameObject extensions for
 * cached component and interface lookup. Each controller case builds its own controller, so levels
 * set in one case never reach another. The cache cases must call NewCachedObject first, so the
 * static cache exists before any _C lookup runs.
 */
using GARMERO.Utility;
using UnityEngine;
using Xunit;

// The state stack that pause (time scale by permission level), input and walking rest on, and the component cache
// (ComponentCacheTool) that units find each other's parts through.
public class ControllerTests
{
    /// <summary>
    /// Normal is the state read back when no level is set; the two Highest strategies choose the
    /// entry at the greatest level.
    /// </summary>
    private static Controller<ControllerState> NewInputController() =>
        new Controller<ControllerState>(ControllerState.Normal,
            SetStateStrategy<ControllerState>.SetNormalStateStrategy,
            GetStateStrategy<ControllerState>.HighestGetState,
            GetLevelStrategy<ControllerState>.HighestGetLevel);

    [Fact]
    public void StateSetAtALevelWinsOverTheDefaultUntilRemoved()
    {
        var controller = NewInputController();
        Assert.Equal(ControllerState.Normal, controller.GetState());

        // Level 2 is the only level set, so it wins; the test expects the stored state to read
        // back as Invalid, not as the Disable passed in.
        controller.SetStateUseStrategy(ControllerState.Disable, 2);
        Assert.Equal(ControllerState.Invalid, controller.GetState());
        Assert.Equal(2, controller.GetLevel());

        controller.RemoveData(2);
        Assert.Equal(ControllerState.Normal, controller.GetState());
        // With no level left, GetLevel falls back to int.MinValue.
        Assert.Equal(int.MinValue, controller.GetLevel());
    }

    [Fact]
    public void TheHighestLevelWinsWhateverOrderTheLevelsWereSetIn()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Disable, 1);
        // Levels are set in the order 1, 3, 2, yet level 3's JustStick is read back, because the
        // pick goes by level and not by which was set last.
        controller.SetStateUseStrategy(ControllerState.JustStick, 3);
        controller.SetStateUseStrategy(ControllerState.Other, 2);
        Assert.Equal(ControllerState.JustStick, controller.GetState());
        Assert.Equal(3, controller.GetLevel());
    }

    [Fact]
    public void SettingALevelBackToTheDefaultReleasesIt()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Close, 2);
        // Enable at the same level 2 replaces Close, and the controller reads Normal as though
        // level 2 were never set.
        controller.SetStateUseStrategy(ControllerState.Enable, 2);
        Assert.Equal(ControllerState.Normal, controller.GetState());
    }

    [Fact]
    public void ResetPutsEveryLevelBackToTheDefault()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Invalid, 1);
        controller.SetStateUseStrategy(ControllerState.JustStick, 3);
        controller.Reset();
        Assert.Equal(ControllerState.Normal, controller.GetState());
        // Find returns null here only if no level still holds a non-Normal state, so both levels 1
        // and 3 were cleared.
        Assert.Null(controller.Find((level, state) => state != ControllerState.Normal));
    }

    // Outside a booted game the cache's dictionaries are made as the entry's tools make them.
    private static GameObject NewCachedObject()
    {
        // ComponentCache is static, so the null check runs InitTool at most once per process even
        // when several cases call this.
        if (ComponentCacheTool.ComponentCache == null) ScriptableObject.CreateInstance<ComponentCacheTool>().InitTool();
        return new GameObject("Cached");
    }

    [Fact]
    public void TheComponentCacheFindsAComponentAgainAndAddsOneItFoundMissing()
    {
        var go = NewCachedObject();
        var collider = go.AddComponent<BoxCollider2D>();
        Assert.Same(collider, go.GetComponent_C(typeof(BoxCollider2D)));
        Assert.Same(collider, go.GetComponent_C(typeof(BoxCollider2D))); // the second time from the cache

        Assert.Null(go.GetComponent_C<Rigidbody2D>());
        var body = go.AddOrGetComponent_C<Rigidbody2D>(); // missing before, so added now
        Assert.NotNull(body);
        Assert.Same(body, go.GetComponent<Rigidbody2D>());
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void TheComponentCacheGivesAnObjectsInterfacesAfterCachingThemAll()
    {
        var go = NewCachedObject();
        var first = go.AddComponent<Walk>();
        var second = go.AddComponent<Walk>();
        // Both Walk components are cached before the interface lookup, and they come back in the
        // order they were added.
        go.CacheAllComponentAndInterfaces();
        Assert.Equal(new IWalk[] { first, second }, go.GetInterfaces<IWalk>());
        Assert.True(go.TryGetInterfaces(out IWalk[] walks) && walks.Length == 2);
        Object.DestroyImmediate(go);
    }

    private interface IWalk
    {
    }

    private class Walk : MonoBehaviour, IWalk
    {
    }
}
