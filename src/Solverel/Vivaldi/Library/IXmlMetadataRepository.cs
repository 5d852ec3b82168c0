/*
 * Contract for fetching an XML metadata record addressed by a URL.
 */
namespace Solverel.Vivaldi.Library {
    using System;
    using System.Xml.Linq;

    public interface IXmlMetadataRepository {
        XElement GetByUrl(Uri url);
    }
}
