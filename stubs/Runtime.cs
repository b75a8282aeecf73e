// Stand-in of the script runtime library that LoadMapPicFromServerScript calls (no registry serves
// it here): UnityScript's parseInt. Only the called member.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The number in the text; 0 for an empty or unparsable text.</summary>
        public static int parseInt(string value) => int.TryParse(value, out int number) ? number : 0;
    }
}
