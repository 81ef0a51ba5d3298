/*
 * Forwards toggle values to EasyTouch settings: auto-select, auto-update of the picked object, and
 * whether layers 8, 9 and 10 are in the 3D pickable layer mask.
 */
using UnityEngine;

public class MultiLayerUI : MonoBehaviour {

	public void SetAutoSelect(bool value){
		EasyTouch.SetEnableAutoSelect(value);
	}

	public void SetAutoUpdate(bool value){
		EasyTouch.SetAutoUpdatePickedObject(value);
	}
	
	public void Layer1(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value){
			lm |= 1 << 8;
		}
		else{
			// These two steps clear the bit, since ~(~lm | bit) equals lm & ~bit; e.g. a mask
			// holding only layer 8 (256) becomes 0.
			lm = ~ lm;
			lm = ~ (lm | 1 << 8);
		}
		EasyTouch.Set3DPickableLayer(lm);
	}
	
	public void Layer2(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value){
			lm |= 1 << 9;
		}
		else{
			lm = ~ lm;
			lm = ~ (lm | 1 << 9);
		}
		EasyTouch.Set3DPickableLayer(lm);
	}

	public void Layer3(bool value){
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value){
			lm |= 1 << 10;
		}
		else{
			lm = ~ lm;
			lm = ~ (lm | 1 << 10);
		}
		EasyTouch.Set3DPickableLayer(lm);
	}
}
