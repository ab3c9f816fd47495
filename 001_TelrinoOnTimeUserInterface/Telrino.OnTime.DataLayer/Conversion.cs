namespace Telrino.OnTime.DataLayer
{
	public static class Conversion
	{
		public static FieldRecordTypes ToFieldRecordType( FilterTypes filterType )
		{
			return ( FieldRecordTypes )( int )filterType;
		}
	}
}
