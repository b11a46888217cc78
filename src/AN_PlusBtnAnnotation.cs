/*
 * Annotation styles for a plus button, with fixed numeric values 0 to 2.
 */
using System;

[Serializable]
public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}
