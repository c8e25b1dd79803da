// Stand-in for Unity's RuntimePlatform: the platforms the menu tells apart.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        OSXWebPlayer,
        WindowsWebPlayer,
        IPhonePlayer,
        Android
    }
}
