/*
 * Plays the loader's and the game's part: builds a small scene, loads the plug-in as the loader does
 * and plays each job. A settings file config/Norviro.gravityOilMod.cfg in the working directory
 * changes the run.
 */
using System;
using gravityOil;
using UnityEngine;

// The transform is set before AddComponent because the stub engine runs the new component's Awake
// inside it.
T Make<T>(Vector3 position, Vector3 forward) where T : Component
{
    GameObject gameObject = new GameObject();
    gameObject.transform.position = position;
    gameObject.transform.forward = forward;
    return gameObject.AddComponent<T>();
}

// Six 0.05 s frames, 0.3 s in all, so delayed Invokes come due.
void Frames()
{
    for (int i = 0; i < 6; i++)
        Time.Step(0.05f);
}

// Made first, and the singleton constructor makes this player NewMovement.Instance.
NewMovement player = Make<NewMovement>(new Vector3(2, 2, 2), new Vector3(0, 0, 1));
StainVoxelManager voxels = Make<StainVoxelManager>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
// Lies in voxel (0, 0, 0), in front of the player (dot 1) at distance √2 ≈ 1.41; the next stain
// lies behind (dot -1).
GasolineStain inFront = Make<GasolineStain>(new Vector3(2, 1, 3), new Vector3(0, 0.98f, -0.2f));
voxels.AddStain(inFront);
voxels.AddStain(Make<GasolineStain>(new Vector3(2, 1, 1), new Vector3(1, 0, 0)));
RocketLauncher launcher = Make<RocketLauncher>(new Vector3(20, 2, 2), new Vector3(0, 0, 1));
launcher.napalmProjectile = new GameObject();
launcher.napalmProjectile.AddComponent<GasolineProjectile>().stain = Make<GasolineStain>(new Vector3(20, 1, 4), new Vector3(-1, 0, 0));
LeaderboardController leaderboard = Make<LeaderboardController>(new Vector3(0, 0, 0), new Vector3(0, 0, 1));

new GameObject().AddComponent<GraviUtils>();

Console.WriteLine("Gravity on the oil, before: " + player.rb.GetGravityVector());
Frames();
Console.WriteLine("Gravity on the oil, after: " + player.rb.GetGravityVector());

// From here the napalm stain at (20, 1, 4) is in front (dot 2) at distance √5 ≈ 2.24.
player.transform.position = new Vector3(20, 2, 2);
launcher.ShootNapalm();
// The second shot reuses the same projectile and stain.
launcher.ShootNapalm();
GasolineStain napalm = launcher.napalmProjectile.GetComponent<GasolineProjectile>().stain;
Console.WriteLine("Napalm stain has an OilGravityVolume: " + (napalm.gameObject.GetComponent<OilGravityVolume>() != null));
Frames();
Console.WriteLine("Gravity after the napalm: " + player.rb.GetGravityVector());

// The stub getter returns false, so true shows the IsFloor patch is in place.
Console.WriteLine("IsFloor of a stain: " + inFront.IsFloor);
leaderboard.SubmitLevelScore();
leaderboard.SubmitCyberGrindScore();
Console.WriteLine("Level score went through: " + leaderboard.submitted.Contains("Level"));
Console.WriteLine("Cyber Grind score went through: " + leaderboard.submitted.Contains("CyberGrind"));
