/*
 * Four panel kinds numbered 0 to 3, with text at zero.
 */
using UnityEngine;

public enum EpanelType {
	text,
	button,
	belkaDuza,
	belkaMala
}
