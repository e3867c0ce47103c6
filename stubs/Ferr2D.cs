// Stand-in for the Ferr2D terrain plug-in: the terrain material asset type only.
public class Ferr2DT_TerrainMaterial : UnityEngine.ScriptableObject { }
