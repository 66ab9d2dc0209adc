/*
 * Wraps a single public string field and has no logic of its own.
 */
using UnityEngine;

public class FilterString {
    public string StrFilter;
}
