/*
 * Only holds a reference to a dialog object; no behaviour.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
	public GameObject dialog;
}
