/*
 * Shrinks a GUITexture bar along one axis to show a fill ratio, shifting it by half the lost size
 * so one edge stays put. The ratio is not clamped.
 */
using UnityEngine;

public class Powerbar : MonoBehaviour
{
	// structors
	public Powerbar()
	{
	}
	
	// misc
	public void Awake()
	{
		// The starting position and scale must be captured here, before any update call, because
		// every update scales from them.
		m_initalPos = redTex.transform.localPosition;
		m_initalScale = redTex.transform.localScale;
	}

	public void update( float val )
	{
		float ratio = val;
		if (redTex)
		{
			// work in 2d
			float redSizeX = ratio * m_initalScale.x;
			float redSizeY = ratio * m_initalScale.y;
			Vector3 redScale = redTex.transform.localScale;
			Vector3 redPos = m_initalPos;
			
			if (state == State.Horizontal)
			{
				// For ratio 0.5 and starting width 0.4, the bar becomes 0.2 wide and moves 0.1
				// toward lower x.
				float squishSize = (m_initalScale.x-redSizeX)/2.0f;
				
				redPos.x = m_initalPos.x - squishSize;
				redScale.x = redSizeX;
			}
			else
			{
				float squishSize = (m_initalScale.y-redSizeY)/2.0f;
				
				redPos.y = m_initalPos.y - squishSize;
				redScale.y = redSizeY;
			}
			
			// apply values
			redTex.transform.localPosition = redPos;
			redTex.transform.localScale = redScale;
		}
	}

	// enums
	public enum State
	{
		Vertical,
		Horizontal
	}

	// inspector
	public GUITexture redTex;
	public GUITexture tickTexture;
	public State state;
	public Texture chargeTex;
	public Texture nonChargeTex;

	// privates
	private Vector3 m_initalScale;
	private Vector3 m_initalPos;
}
