namespace Solverel.Mods {
    using System.Xml.Linq;

    /// <summary>Names OAIMarc2Marc21Slim.xslt: OAI-MARC to MARC21 slim.</summary>
    public class OAIMarc2Marc21Slim { }

    /// <summary>Names UnimarcSlim2Mods.xslt: MARC21 slim with UNIMARC tags to MODS.</summary>
    public class UnimarcSlim2Mods { }

    public static class Namespaces {
        public static readonly XNamespace OAIMarc = "http://www.openarchives.org/OAI/1.1/oai_marc";
    }
}
