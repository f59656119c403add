/*
 * Maps a parser type to an IDataParser. Only the login type is handled; any other value yields
 * null, which callers check before use.
 */
using ZenroTor.Interface1;
using ZenroTor.Model;

namespace ZenroTor.Communication.DataParser
{
    static class DataParserFactory
    {
        public static IDataParser CreateDataParser(DataParserType parserType)
        {
            IDataParser dataParser = null;

            switch (parserType)
            {
                case DataParserType.DataParserTypeLogin:
                    dataParser = new LoginDataParser();
                    break;
            }

            return dataParser;
        }
    }
}
