/*
 * Pairs an integer id with an image name string, and nothing more.
 */
using UnityEngine;

public class GenderData {
    public int nID;
    public string strImg;
}
