/*
 * Picks one ring texture and one arena texture at random on start, assigns them to the shared
 * materials and keeps the chosen indices public.
 */
using UnityEngine;

public class ChangeEnvironment : MonoBehaviour {



	public Texture[] ringTextures;
	public Texture[] arenaTextures;
	public Material ringMaterial;
	public Material arenaMaterial;
	int minRndm = 0;
	int maxRndm;
	public int rndmRing;
	public int rndmArena;
	// Use this for initialization
	void Start () {
		minRndm = 0;
		maxRndm = ringTextures.Length;
		// Integer Random.Range excludes its upper bound, so four textures give indices 0 to 3.
		rndmRing = Random.Range (minRndm, maxRndm);
		ringMaterial.mainTexture = ringTextures [rndmRing];
		
		maxRndm = arenaTextures.Length;
		rndmArena = Random.Range (minRndm, maxRndm);
		arenaMaterial.mainTexture = arenaTextures [rndmArena];
	}
}
