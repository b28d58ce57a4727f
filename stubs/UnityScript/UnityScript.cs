// Stands in for Unity's UnityScript runtime: the scripts only name its namespace.
namespace UnityScript.Lang
{
}
