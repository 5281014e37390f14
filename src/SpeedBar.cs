/*
 * Draws a bar whose end slides between barStart and its starting end position, in proportion to
 * the static barValue divided by MaxValue. PlayerMovement sets both values. RedBar changes the
 * texture's y offset to switch the bar's color.
 */
using UnityEngine;

[System.Serializable]
public class SpeedBar : MonoBehaviour {
	
	public Transform barStart;
	public Transform barEnd;
	
	[System.NonSerialized]
	public static float barValue;
	[System.NonSerialized]
	public static bool redBar;
	
	public Material barMesh;	
	
	[System.NonSerialized]
	public static int MaxValue;
	
	private Vector3 originalEndPoint;
	
	private float wantedValue;
	private float pastValue;
	
	public virtual void Awake ()  {
		originalEndPoint = barEnd.position;
		Vector2 textureOffset =  barMesh.mainTextureOffset;
		textureOffset.y = 0;
		barMesh.mainTextureOffset = textureOffset;
	}
	

	
	public virtual void Update ()  {
		// The shown value closes the gap by deltaTime*3 each frame: going from 0 toward 10 at 0.02
		// s moves it 0.6.
		wantedValue +=(barValue - wantedValue) * (Time.deltaTime*3);
		
		// Lerp clamps its fraction to 0–1, so values above the maximum stop at the full length.
		barEnd.position = Vector3.Lerp(barStart.position,originalEndPoint,wantedValue /  MaxValue);
	}
	
	public virtual void RedBar (bool setredBar)  {
		if(setredBar){
			Vector2 redOffset =  barMesh.mainTextureOffset;
			redOffset.y = -0.5f;
			barMesh.mainTextureOffset = redOffset;
		}else{
			Vector2 normalOffset =  barMesh.mainTextureOffset;
			normalOffset.y = 0;
			barMesh.mainTextureOffset = normalOffset;
		}
		
	}
	
	public static void SetMaxValue (float barMaxValue)  {
		// The cast drops the fraction, so 7.9 becomes 7.
		MaxValue = (int)barMaxValue;
	}
	
	public virtual void Main ()  {}
}
