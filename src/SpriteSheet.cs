using UnityEngine;

public class SpriteSheet : MonoBehaviour 
{
	/*
	 * This is a class that you use to apply a tilemap to your object. Tilemaps that are correctly arranged in a grid pattern will be rendered as an animated object with a flipbook animaiton from the upper left corner to the lower right one. You can define the number of tiles that exist in your tilemap in the Inspector and the scrip will generate your animation automatically.
	 * 
	 * Simply add this script to any renderable object and attach a tilemap texture to the suer UV/MainTex material slot. 
	 */
	
	Vector2 _size;
	Renderer _myRenderer;
	public int _uvTieX =1; 
	public int _uvTieY =1; 
	public int _fps = 10;
	int _lastIndex = -1;
	
	void Start() 
	{
		// The tile size is computed from _uvTieX and _uvTieY, so both must be nonzero or the size
		// becomes infinite.
		_size = new Vector2(1.0f / _uvTieX, 1.0f / _uvTieY); //calulate the size of each tile
		_myRenderer = renderer;
		if(_myRenderer == null)
		{
			enabled = false;	
		}
	}
	
	void Update() 
	{
		//calculate index
		int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
		// split into horizontal and vertical index
		
		if(index != _lastIndex)
		{
			int uIndex = index % _uvTieX; 
			// For 4 columns, index 6 gives column 2 and row 1.
			int vIndex = index / _uvTieX; 
			
			// build offset
			// v coordinate is the bottom of the imag in opengl so we need to invert. 
			Vector2 offset = new Vector2(uIndex * _size.x,1.0f - _size.y - vIndex * _size.y); 
			// Accessing .material gives this renderer its own material instance, so each object
			// animates independently.
			_myRenderer.material.SetTextureOffset ("_MainTex", offset); 
			_myRenderer.material.SetTextureScale("_MainTex", _size); 
			
			_lastIndex = index;
		}
	}
}
