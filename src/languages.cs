/// <summary>
/// The interface languages, in the order of POController's logos: es 0, en 1, cat 2.
/// </summary>
public enum languages
{
	es,
	en,
	cat
}
