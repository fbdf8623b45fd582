// Text uids of the TextConvertor table that code names instead of numbering (TextConvertor.Load(TEXT.X)).
public static class TEXT
{
	public const int ERROR_NETWORK_2 = 9;
}
