// Stand-in for the CN Controls on-screen joystick: its axes are the engine stand-in's input axes.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return UnityEngine.Input.GetAxis(axisName);
        }
    }
}
