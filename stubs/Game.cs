/*
 * Stand-in for the game's own classes that the plug-in reads and patches; not a rebuild. The player
 * only keeps a gravity vector, stains only sit in voxels, and the methods that the plug-in patches
 * do no more than a caller needs to see whether they ran. Patched methods are never inlined, so
 * that the patches take effect wherever they are called.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance;

    public MonoSingleton()
    {
        Instance = (T)this;
    }
}

public static class GameObjectExtensions
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component =>
        gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
}

public class NewMovement : MonoSingleton<NewMovement>
{
    public Rigidbody rb = new Rigidbody();

    public void SwitchGravity(Vector3 gravity, bool a, bool b)
    {
        rb.gravity = gravity;
    }
}

public class GasolineStain : MonoBehaviour
{
    public bool IsFloor { [MethodImpl(MethodImplOptions.NoInlining)] get => false; }
}

public class VoxelProxy
{
    public List<GasolineStain> stains = new List<GasolineStain>();
}

public class StainVoxel
{
    public VoxelProxy staticProxy;
}

public class StainVoxelManager : MonoSingleton<StainVoxelManager>
{
    private const float voxelSize = 4f;
    private readonly Dictionary<(int, int, int), StainVoxel> voxels = new Dictionary<(int, int, int), StainVoxel>();

    // With onlyLookUp false, a voxel is made for a cell that has none.
    public StainVoxel CreateOrGetVoxel(Vector3 position, bool onlyLookUp)
    {
        var cell = ((int)MathF.Floor(position.x / voxelSize), (int)MathF.Floor(position.y / voxelSize), (int)MathF.Floor(position.z / voxelSize));
        if (!voxels.TryGetValue(cell, out StainVoxel voxel) && !onlyLookUp)
            voxels[cell] = voxel = new StainVoxel { staticProxy = new VoxelProxy() };
        return voxel;
    }

    // Puts a stain into the voxel at its position.
    public void AddStain(GasolineStain stain) => CreateOrGetVoxel(stain.transform.position, false).staticProxy.stains.Add(stain);
}

public class GasolineProjectile : MonoBehaviour
{
    public GasolineStain stain;
}

public class RocketLauncher : MonoBehaviour
{
    public GameObject napalmProjectile;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShootNapalm()
    {
    }
}

public class LeaderboardController : MonoBehaviour
{
    public List<string> submitted = new List<string>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubmitCyberGrindScore() => submitted.Add("CyberGrind");

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubmitLevelScore() => submitted.Add("Level");
}
