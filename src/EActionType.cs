/*
 * Seven action kinds numbered 0 to 6, with none at zero.
 */
using UnityEngine;

public enum EActionType {
	none,
	openID,
	openIDPopup,
	closeIDpopup,
	off,
	on,
	toggle
}
