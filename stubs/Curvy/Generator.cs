// Stand-in for the Curvy spline package's generator: the types that the generator interfaces in
// src/FluffyUnderware name. Nothing in the game builds meshes, so they hold nothing.
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule : MonoBehaviour { }
    public class CGData { }
    public class CGModuleInputSlot { }
    public class CGModuleOutputSlot { }
    public class CGDataRequestParameter { }
}
