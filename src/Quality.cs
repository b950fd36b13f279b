public enum Quality
{
	Fastest,
	Fast,
	Simple,
	Good,
	Beautiful,
	Fantastic
}
