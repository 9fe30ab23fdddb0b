/*
 * Three annotation styles for a plus button, numbered implicitly from 0 to 2.
 */
using UnityEngine;
using LormeVel.FLE;

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
