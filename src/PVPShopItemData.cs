/*
 * Field-only shop item record: a price, display strings, an id, a type and a value, none of them
 * checked.
 */
using UnityEngine;

public class PVPShopItemData 
{
    public int Price;
    public string Name;
    public string IconName;
    public string Address;
    public string Descript;
    public int ID;
    public int nType;
    public int value;
}
