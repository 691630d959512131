/*
 * Gets and sets the colour of this object's Renderer material, using the shared material or the
 * per-renderer material depending on useSharedMaterial.
 */
using UnityEngine;

public class RenderColor : MonoBehaviour {
	
	private Renderer _renderer;
	public bool useSharedMaterial = true;
	
	public Color color{
		get{
			if(useSharedMaterial){
				return _renderer.sharedMaterial.color;	
			}else{
				return _renderer.material.color;	
			}
		}
		set{
			// The renderer is cached in Awake; without one the setter does nothing.
			if(_renderer == null){
				return;	
			}
			if(useSharedMaterial && _renderer.sharedMaterial != null){
				_renderer.sharedMaterial.color = value;	
			}else{
				_renderer.material.color = value;
			}
		}
	}
	
	void Awake(){
		_renderer = GetComponent<Renderer>();
	}
}
