/*
 * Turns a document link into a metadata record through two requests to an Aleph server. GetByUrl
 * checks the file name and hands it to GetModsRecord. GetModsRecord calls Find to get a set
 * number, fetches that set's record with GetOAIMarcRecord and passes it to the transformer built
 * from the two stylesheet types.
 */
namespace Solverel.Vivaldi.Library {
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using System.IO;
    using System.Text.RegularExpressions;
    using Solverel.Mods;
	
		
	public class AlephMetadataRepository : IXmlMetadataRepository {
		private readonly string alephUrl;
		private readonly string baseValue;

		private XslMetadataTransformer transformer = new XslMetadataTransformer(
			typeof(OAIMarc2Marc21Slim),
			typeof(UnimarcSlim2Mods)
			);
		
		public AlephMetadataRepository(string alephUrl, string baseValue)
		{
            this.baseValue = baseValue;
            this.alephUrl = alephUrl;
        }
        public XElement GetByUrl(Uri url)
        {
            // For a path ending in /files/ab123456789.pdf this yields ab123456789, with any
            // percent escapes decoded.
            string fname = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(url.AbsolutePath));
            // The name, two word characters and nine digits, is passed on as the identifier.
            if(!Regex.IsMatch(fname, @"^\w{2}\d{9}$")) throw new ArgumentException("Non-standard number {0}. Should be of template \\w{{2}}\\d{{9}}.pdf.".With(fname));

            return GetModsRecord(fname);
        }
		public XElement GetModsRecord(string identifier)
		{
			string set_number = Find(identifier).Element("set_number").ValueOrDefault();
			// A null or empty set number returns null before any present request is made.
			if (string.IsNullOrEmpty(set_number)) return null;
			XElement marc_xml = GetOAIMarcRecord(set_number);
			return transformer.Transform(marc_xml);
		}
		
		public XElement GetOAIMarcRecord(string setNumber)
		{

            var url = new UriBuilder(alephUrl)
                      .WithQueryParam("op", "present")
                      .WithQueryParam("set_no", setNumber)
                      .WithQueryParam("set_entry", "000000001");

            // The first oai_marc element found anywhere in the response is used; with none, null
            // is returned.
            var oai_marc = XElement.Load(url.ToString())
                           .Descendants("oai_marc")
                           .FirstOrDefault();
			if (oai_marc == null) return null;
		        return oai_marc.WithNamespace(Namespaces.OAIMarc);
		}

        public XElement Find(string identifier)
        {
            var url = new UriBuilder(alephUrl)
                       .WithQueryParam("op", "find")
                       .WithQueryParam("request", "WEL={0}".With(identifier))
                        .WithQueryParam("base", baseValue);

            // Load fetches and parses the response itself, so network and XML errors propagate to
            // the caller.
            return XElement.Load(url.ToString());
        }

        
	} 
		
}
