/*
 * Stores one GameObject reference, prevPage, for other scripts to read.
 */
using UnityEngine;

public class PageController : MonoBehaviour {
    public GameObject prevPage;
}
