// Does Unity's part for Main and no more: the scene's root object "Main" gets the Main component,
// and a few frames are stepped on the engine stand-in's clock.
using UnityEngine;

GameObject root = new GameObject("Main");
root.AddComponent<Main>();
for (int i = 0; i < 5; i++)
{
    EngineHost.Step(1f / 30f);
}
