// Stand-in for UnityScript's runtime namespace: nothing of it is called, it only lets the
// scripts' `using UnityScript.Lang;` compile (Assembly-CSharp.csproj compiles this file).
namespace UnityScript.Lang { }
