/*
 * Stores the player's filter choices for the card, equipment and item lists as int arrays, saved
 * in PlayerPrefs under the fixed key arrays. GetInstance gives one shared object, and
 * InitSelectType must run first so that each slot is loaded or its default is written. After that,
 * the Init and Reset methods copy the values onto UICheckbox arrays, where 0 means checked.
 */
using UnityEngine;

// 选择类型
///CardSelect 卡牌列表选择

/// EquipSelect 武器列表选择

/// ItemSelect 道具列表选择

/// 客户端用：记录用户设置选项。
/// 为了保持运行时的一致性，需要在游戏刚开始运行的时候调入所有的选项信息，
/// 如果本地存储没有找到对应的选项值，则创建，并采用默认值
public class SelectType
{
	/// <summary>
	/// Starts as zeros, so a fresh install stores 0 everywhere, which shows every box as checked.
	/// Index i matches key i in the matching key array.
	/// </summary>
	public int[] m_arrCardSelect = new int[5];
	// 卡牌列表选择选项 索引对应UICheckbox数组下标
	public int[] m_arrEquipSelect = new int[5];
	// 武器列表选择选项 索引对应UICheckbox数组下标
	public int[] m_arrItemSelect = new int[2];
	// 道具列表选择选项 索引对应UICheckbox数组下标

	private static SelectType objInstance = null;

	//卡牌列表选择选项 keys
	public static string[] PR_CARDSELECT = new string[]{
		"PR_CARDSELECT1", 
		"PR_CARDSELECT2",  
		"PR_CARDSELECT3", 
		"PR_CARDSELECT4", 
		"PR_CARDSELECT5"};

	//武器列表选择选项 keys
	public static string[] PR_EQUIPSELECT = new string[]{
		"PR_EQUIPSELECT1",
		"PR_EQUIPSELECT2",
		"PR_EQUIPSELECT13",
		"PR_EQUIPSELECT4",
		"PR_EQUIPSELECT5"};

	//道具列表选择选项 keys
	public static string[] PR_ITEMSELECT = new string[]{"PR_ITEMSELECT1", "PR_ITEMSELECT2"};

	/// <summary>
	/// Created on the first call; every caller then shares the same arrays.
	/// </summary>
	public static SelectType GetInstance()
	{
		if (objInstance == null)
		{
			objInstance = new SelectType();
		}
		return objInstance;//返回SelectType类的实例objInstance
	}

	/// 初始化用户，调入所有选择选项的信息
	public void InitSelectType() 
	{
		//调入卡牌列表选择选项 初始化 选择全部
		for (int i = 0; i < m_arrCardSelect.Length; i++)
		{
			//PlayerPrefs 保存的信息 已经存在
			if (PlayerPrefs.HasKey(PR_CARDSELECT[i]))
			{
				// Example: if PR_CARDSELECT3 is stored as 1, m_arrCardSelect[2] becomes 1 and
				// checkbox 2 is shown unchecked.
				m_arrCardSelect[i] = PlayerPrefs.GetInt(PR_CARDSELECT[i]);
			}
			else//PlayerPrefs里没有保存选项信息
			{
				//创建，并采用默认值
				PlayerPrefs.SetInt(PR_CARDSELECT[i], m_arrCardSelect[i]);
			}
		}

		//调入武器列表选择选项
		for (int i = 0; i < m_arrEquipSelect.Length; i++)
		{
			if (PlayerPrefs.HasKey(PR_EQUIPSELECT[i]))
			{
				m_arrEquipSelect[i] = PlayerPrefs.GetInt(PR_EQUIPSELECT[i]);
			}
			else
			{
				// Writes the current value, 0 unless it was changed before this call, as the saved
				// default.
				PlayerPrefs.SetInt(PR_EQUIPSELECT[i], m_arrEquipSelect[i]);
			}
		}

		//调入道具列表选择选项
		for (int i = 0; i < m_arrItemSelect.Length; i++)
		{
			if (PlayerPrefs.HasKey(PR_ITEMSELECT[i]))
			{
				m_arrItemSelect[i] = PlayerPrefs.GetInt(PR_ITEMSELECT[i]);
			}
			else
			{
				PlayerPrefs.SetInt(PR_ITEMSELECT[i], m_arrItemSelect[i]);
			}
		}
	}

	/// 复选框(卡牌)初始化(选项信息已经调入)
	public void InitSelectCard(UICheckbox[] _checkboxs)
	{
		// Loops over the checkbox count, not the array length, so more than five checkboxes index
		// past the array and throw.
		for (int i = 0; i < _checkboxs.Length; i++)
		{
			if (m_arrCardSelect[i] == 0)
			{
				_checkboxs[i].isChecked = true;
			}
			else
			{
				_checkboxs[i].isChecked = false;
			}
		}
	}
	/// 复选框(卡牌)重置
	public void ResetSelectCard(UICheckbox[] _checkboxs)
	{
		// Only ticks the boxes whose value is 0 and leaves the others as they are, unlike
		// InitSelectCard.
		for (int i = 0; i < _checkboxs.Length; i++)
		{
			if (m_arrCardSelect[i] == 0)
			{
				_checkboxs[i].isChecked = true;
			}
		}
	}

	/// 复选框(武器)初始化(选项信息已经调入)
	public void InitSelectEquip(UICheckbox[] _checkboxs)
	{
		for (int i = 0; i < _checkboxs.Length; i++)
		{
			if (m_arrEquipSelect[i] == 0)
			{
				_checkboxs[i].isChecked = true;
			}
			else
			{
				_checkboxs[i].isChecked = false;
			}
		}
	}

	/// 复选框(道具)初始化(选项信息已经调入)
	public void InitSelectItem(UICheckbox[] _checkboxs)
	{
		// The item array holds two values, so only two checkboxes can be passed.
		for (int i = 0; i < _checkboxs.Length; i++)
		{
			if (m_arrItemSelect[i] == 0)
			{
				_checkboxs[i].isChecked = true;
			}
			else
			{
				_checkboxs[i].isChecked = false;
			}
		}
	}

}
