// Stand-in for CurvedUI's input module: a plain behaviour that can be turned on and off.
public class CurvedUIInputModule : UnityEngine.Behaviour { }
