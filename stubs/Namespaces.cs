// Stand-ins for outside code that the scripts name only in a `using`: the namespaces need to exist to compile.
// CnControls: the CN Controls joystick asset (EnemyAiNew.cs).
namespace CnControls
{
}

// UnityStandardAssets.CrossPlatformInput: Unity's Standard Assets input wrapper (Checkpoint.cs, CheckpointFemceCollider.cs).
namespace UnityStandardAssets.CrossPlatformInput
{
}

// Boo.Lang: the Boo language runtime once shipped with Unity (HpFollow.cs).
namespace Boo.Lang
{
}
