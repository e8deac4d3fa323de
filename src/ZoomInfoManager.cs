/*
 * Holds one public flag and has no behaviour of its own.
 */
using UnityEngine;

public class ZoomInfoManager : MonoBehaviour
{
    public bool waitBeforeSetup;
}
