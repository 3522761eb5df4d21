/*
 * A Unity component holding an RPlatformChunk reference; its lifecycle methods are empty.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class RPlatformChunkRedirect : MonoBehaviour {
	public RPlatformChunk scriptPlatformChunk;
	
	private void Start() {
	}
	
	private void Update() {
	}
}
