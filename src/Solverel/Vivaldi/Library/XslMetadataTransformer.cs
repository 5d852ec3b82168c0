/*
 * Chains compiled XSLT stylesheets. The constructor loads one embedded .xslt resource for each
 * given type, and Transform feeds each stage's output root into the next stage, returning the last
 * result.
 */
namespace Solverel.Vivaldi.Library {
    using System;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Xsl;

    /// <summary>
    /// Runs the stylesheets embedded beside the given types, in order.
    /// </summary>
    public class XslMetadataTransformer {
        private readonly XslCompiledTransform[] stages;

        public XslMetadataTransformer(params Type[] stylesheets)
        {
            stages = stylesheets.Select(type => {
                var xslt = new XslCompiledTransform();
                // The resource is looked up in the type's assembly, scoped to the type's
                // namespace, under the type's name plus ".xslt".
                using (var reader = XmlReader.Create(type.Assembly.GetManifestResourceStream(type, type.Name + ".xslt"))) {
                    xslt.Load(reader);
                }
                return xslt;
            }).ToArray();
        }

        public XElement Transform(XElement source)
        {
            foreach (var xslt in stages) {
                var result = new XDocument();
                using (var writer = result.CreateWriter()) {
                    xslt.Transform(source.CreateReader(), writer);
                }
                // With no stages the input is returned unchanged; otherwise each stage reads the
                // previous stage's root element.
                source = result.Root;
            }
            return source;
        }
    }
}
