/*
 * Declares an empty internal class in the Packages namespace.
 */
using UnityEngine;

namespace Assets.Script.js.ui.Packages{
    class PackageBtnType
    {
    }
}
