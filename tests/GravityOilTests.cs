/*
 * Tests the plug-in against the stub game and engine. The constructor resets the process-wide
 * state before each test: it removes the Harmony id's patches, restores the three settings,
 * deletes the settings file and makes a fresh player at (2, 2, 2) facing +z and a voxel manager,
 * which become the current Instances. Each test builds its scene, calls Load as the loader would,
 * and runs Frames before checking gravity.
 */
using System.IO;
using System.Linq;
using gravityOil;
using HarmonyLib;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: Harmony's patches and the settings are process-wide.
public class GravityOilTests
{
    /// <summary>
    /// Rigidbody's starting gravity; asserts use it to mean gravity never switched.
    /// </summary>
    private static readonly Vector3 normalGravity = new Vector3(0, -40, 0);
    private readonly NewMovement player;
    private readonly StainVoxelManager voxels;

    public GravityOilTests()
    {
        // Patches from an earlier test's Load stay on the process; without this IsFloor would
        // already read true before Load.
        new Harmony("norviroHarmony").UnpatchAll("norviroHarmony");
        GraviUtils.modEnabled = true;
        GraviUtils.changeInFront = true;
        GraviUtils.distanceToChange = 3.5f;
        // File.Delete throws when the folder is missing, though not when only the file is.
        Directory.CreateDirectory("config");
        File.Delete("config/Norviro.gravityOilMod.cfg");
        player = Make<NewMovement>(new Vector3(2, 2, 2), new Vector3(0, 0, 1));
        voxels = Make<StainVoxelManager>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
    }

    private static T Make<T>(Vector3 position, Vector3 forward) where T : Component
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.position = position;
        gameObject.transform.forward = forward;
        return gameObject.AddComponent<T>();
    }

    private static void Load() => new GameObject().AddComponent<GraviUtils>();

    private static void Frames()
    {
        for (int i = 0; i < 6; i++)
            Time.Step(0.05f);
    }

    [Fact]
    public void Loading_AppliesEveryPatch()
    {
        Load();
        // The game stub marks four methods as patch targets: the IsFloor getter, ShootNapalm and
        // the two score submissions.
        Assert.Equal(4, new Harmony("norviroHarmony").GetPatchedMethods().Count());
    }

    [Fact]
    public void OilUnderPlayer_TurnsGravityToTheStainInFront()
    {
        // Both stains and the player fall in voxel (0, 0, 0); this one is in front (dot 1) at
        // distance √2 ≈ 1.41, the next behind (dot -1).
        voxels.AddStain(Make<GasolineStain>(new Vector3(2, 1, 3), new Vector3(0, 0.98f, -0.2f)));
        voxels.AddStain(Make<GasolineStain>(new Vector3(2, 1, 1), new Vector3(1, 0, 0)));
        // Beyond this distance only the per-frame check, which skips it, can turn gravity.
        GraviUtils.distanceToChange = 1;
        Load();
        Time.Step(0.05f);
        Assert.Equal(normalGravity, player.rb.GetGravityVector());
        Frames();
        // The behind stain, facing +x, would have given (40, 0, 0) instead.
        Assert.Equal(new Vector3(0, 40, -8), player.rb.GetGravityVector());
    }

    [Fact]
    public void Napalm_GetsOneVolumeThatTurnsGravity()
    {
        // The player at (2, 2, 2) facing +z sees the stain at (2, 1, 4) in front (dot 2) at
        // distance √5 ≈ 2.24.
        RocketLauncher launcher = Make<RocketLauncher>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
        launcher.napalmProjectile = new GameObject();
        GasolineProjectile projectile = launcher.napalmProjectile.AddComponent<GasolineProjectile>();
        GasolineStain first = projectile.stain = Make<GasolineStain>(new Vector3(2, 1, 4), new Vector3(-1, 0, 0));
        Load();
        launcher.ShootNapalm();
        GasolineStain second = projectile.stain = Make<GasolineStain>(new Vector3(2, 1, 4), new Vector3(1, 0, 0));
        launcher.ShootNapalm();
        Assert.NotNull(first.gameObject.GetComponent<OilGravityVolume>());
        Assert.Null(second.gameObject.GetComponent<OilGravityVolume>());
        Frames();
        // (-40, 0, 0) follows the first stain's -x facing, not the second's +x.
        Assert.Equal(new Vector3(-40, 0, 0), player.rb.GetGravityVector());
    }

    [Fact]
    public void Stains_ReadAsFloorOnceLoaded()
    {
        GasolineStain stain = Make<GasolineStain>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
        Assert.False(stain.IsFloor);
        Load();
        Assert.True(stain.IsFloor);
    }

    [Fact]
    public void Leaderboards_AreSkippedWhileEnabled()
    {
        LeaderboardController leaderboard = Make<LeaderboardController>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
        Load();
        leaderboard.SubmitLevelScore();
        leaderboard.SubmitCyberGrindScore();
        Assert.Empty(leaderboard.submitted);
        // Clearing the setting after Load, without reloading, is expected to let both submissions
        // through in call order.
        GraviUtils.modEnabled = false;
        leaderboard.SubmitLevelScore();
        leaderboard.SubmitCyberGrindScore();
        Assert.Equal(new[] { "Level", "CyberGrind" }, leaderboard.submitted);
    }

    [Fact]
    public void Settings_LoadFromTheFile()
    {
        File.WriteAllLines("config/Norviro.gravityOilMod.cfg", new[] { "Mod Enabled = false", "Only Change If In Front = false", "Minimum Distance To Change Gravity = 1.5" });
        // In front of the player at distance √2 ≈ 1.41, within the file's 1.5, so only Mod Enabled
        // = false keeps gravity normal.
        voxels.AddStain(Make<GasolineStain>(new Vector3(2, 1, 3), new Vector3(1, 0, 0)));
        Load();
        Assert.False(GraviUtils.modEnabled);
        Assert.False(GraviUtils.changeInFront);
        Assert.Equal(1.5f, GraviUtils.distanceToChange);
        Frames();
        Assert.Equal(normalGravity, player.rb.GetGravityVector());
    }

    // The stain lies at the player's position plus (x, 0, z) and faces along x.
    [Theory]
    [InlineData(0, 3.5f, true, true, true)] // the minimum distance itself is close enough
    [InlineData(0, 3.6f, true, true, false)] // too far when the volume is made
    [InlineData(1, 0, true, false, false)] // exactly beside the player counts as behind
    [InlineData(0, -1, true, false, false)] // behind the player
    [InlineData(0, -1, false, false, true)] // behind, with 'Only Change If In Front' off
    public void GetCanChange_FollowsTheInFrontAndDistanceRules(float x, float z, bool changeInFront, bool onCreation, bool changes)
    {
        GraviUtils.changeInFront = changeInFront;
        // At y = 2 the stain is level with the player; for x = 1, z = 0 its dot with the facing +z
        // is 0.
        GasolineStain stain = Make<GasolineStain>(new Vector3(2 + x, 2, 2 + z), new Vector3(1, 0, 0));
        // AddComponent runs Awake, the on-creation check; the call below adds the later check.
        OilGravityVolume volume = stain.gameObject.AddComponent<OilGravityVolume>();
        if (!onCreation)
            volume.GetCanChange(false);
        Frames();
        Assert.Equal(changes ? new Vector3(40, 0, 0) : normalGravity, player.rb.GetGravityVector());
    }
}
