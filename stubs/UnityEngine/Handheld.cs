// Stand-in for UnityEngine's Handheld: a vibration is printed, not felt.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { Engine.Print("Handheld.Vibrate"); }
    }
}
