/// <summary>
/// Annotation styles for a plus button, with NONE at 0, BUBBLE at 1 and INLINE at 2.
/// </summary>
public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}
