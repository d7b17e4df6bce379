// Stand-in for Google VR's pointer input module: a plain behaviour that can be turned on and off.
public class GvrPointerInputModule : UnityEngine.Behaviour { }
