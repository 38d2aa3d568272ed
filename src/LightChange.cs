using UnityEngine;
using DG.Tweening;
public class LightChange : MonoBehaviour {
    private Light light;
	// Use this for initialization
	void Start () {

		light = GetComponent<Light> ();
		Sequence sequence = DOTween.Sequence ();
		sequence.Append (light.DOColor (Color.red, 0.5f));
		sequence.Append (light.DOColor (Color.green, 0.5f));
		sequence.Append (light.DOColor (Color.blue, 0.5f));
		
		sequence.SetLoops (-1, LoopType.Yoyo);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
