/*
 * Slides two cover panels together and apart as a scene transition, and persists across level
 * loads. StartClose or Close sets the closing flag, and Update moves the panels toward ±240. If
 * StartClose gave a function name, reaching that point switches scene with it. Reset or Open sets
 * the opening flag, and Update moves the panels out to ±750, then turns off the collider that
 * closing turned on.
 */
using UnityEngine;

public class LoadFX : MonoBehaviour 
{
	public static LoadFX Instance = null;
	
	public GameObject m_gUp = null;
	public GameObject m_gDown = null;
	public int m_nSpeed = 20;
	public Collider m_collider;
	private bool m_bStart = false;
	private bool m_bEnd = false;
	private string m_strFunName = null;

	private Vector3 m_nUpOffset = new Vector3(0, 240, 0);
	private Vector3 m_nDownOffset = new Vector3(0, -240, 0);
	
	private Vector3 m_nUpOffset2 = new Vector3(0, 750, 0);
	private Vector3 m_nDownOffset2 = new Vector3(0, -750, 0);

	void Awake () 
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update () 
	{
		if(m_bStart)
		{
			// MoveTowards moves at most m_nSpeed local units per frame, not scaled by time: going
			// from 750 to 240 at the default 20 takes 26 frames.
			m_gUp.transform.localPosition = Vector3.MoveTowards(m_gUp.transform.localPosition, m_nUpOffset, m_nSpeed);
			m_gDown.transform.localPosition = Vector3.MoveTowards(m_gDown.transform.localPosition, m_nDownOffset, m_nSpeed);
			// Closing only finishes when a name is pending. Otherwise the flag stays set and the
			// panels rest at their closed positions.
			if(m_gUp.transform.localPosition.y <= m_nUpOffset.y + 0.1f && !string.IsNullOrEmpty(m_strFunName))
			{
				m_bStart = false;
				if(m_strFunName != string.Empty)
				{
					ManagerController.my.Go(scentype.Addfriend, m_strFunName,0);
				}
				print("BagClickTime=" + Time.time);
			}
		}
		if(m_bEnd)
		{
			m_gUp.transform.localPosition = Vector3.MoveTowards(m_gUp.transform.localPosition, m_nUpOffset2, m_nSpeed);
			m_gDown.transform.localPosition = Vector3.MoveTowards(m_gDown.transform.localPosition, m_nDownOffset2, m_nSpeed);
			if(m_gUp.transform.localPosition.y >= m_nUpOffset2.y - 0.1f)
			{
				m_bEnd = false;
				m_collider.enabled = false;
			}
		}
	}
	
	public void Reset() 
	{
		// Ignored while an opening is already running. It clears the pending name, so a close
		// still under way will not switch scene.
		if(!m_bEnd)
		{
			m_bStart = false;
			m_bEnd = true;
			m_strFunName = string.Empty;
		}
	}
	
	public void StartClose(string functionName) 
	{
		MsgReceipt.mIns.isPVP = false;
		// A call made during an ongoing close is ignored and the first name is kept. The PVP flag
		// above is cleared on every call.
		if(!m_bStart)
		{
			m_strFunName = functionName;
			m_bStart = true;
			m_bEnd = false;
			m_collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Unlike StartClose, this neither checks for an ongoing close nor sets a name, so it never
	/// leads to a scene switch.
	/// </summary>
	public void Close() 
	{
		m_bStart = true;
		m_bEnd = false;
		m_collider.enabled = true;
	}

	public void Open()
	{
		m_bStart = false;
		m_bEnd = true;
		m_strFunName = string.Empty;
	}
}
