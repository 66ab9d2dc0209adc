/*
 * Two field-only holders. One keeps the crisis step, dice counts and a long last-recover time; the
 * other keeps two dice, an event and a return code.
 */
using UnityEngine;

public class EightyOneNanData {
    public long nCrisisID;
    public int nCrisisStep;
    public int nThrowDiceNum;
    public int nDoubleDiceNum;
    public long nLastRecoverTime;
}

public class EightyOneDiceData {
    public int nRetCode;
    public int nDiceOne;
    public int nDiceTwo;
    public int nEventID;
}
