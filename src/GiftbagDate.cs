/*
 * A gift bag holds an id, a name and a list of articles. The list starts out empty rather than
 * null, though it stays null-free only until something assigns the public field.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftBagArticle
{
    public int m_ArtType;
    public long m_ArtID;
    public int m_ArtQuantity;
    public string m_ArtName;
}

public class GiftbagDate
{
    public long m_GiftBagID;
    public string m_Name;
    public List<GiftBagArticle> ArticleList = new List<GiftBagArticle> ();
}
