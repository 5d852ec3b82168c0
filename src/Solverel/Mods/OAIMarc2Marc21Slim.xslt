<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:o="http://www.openarchives.org/OAI/1.1/oai_marc" xmlns="http://www.loc.gov/MARC21/slim" exclude-result-prefixes="o">
  <xsl:template match="o:oai_marc">
    <record>
      <xsl:for-each select="o:fixfield[@id='LDR']"><leader><xsl:value-of select="."/></leader></xsl:for-each>
      <xsl:for-each select="o:fixfield[@id!='LDR']"><controlfield tag="{@id}"><xsl:value-of select="."/></controlfield></xsl:for-each>
      <xsl:for-each select="o:varfield">
        <datafield tag="{@id}" ind1="{@i1}" ind2="{@i2}">
          <xsl:for-each select="o:subfield"><subfield code="{@label}"><xsl:value-of select="."/></subfield></xsl:for-each>
        </datafield>
      </xsl:for-each>
    </record>
  </xsl:template>
</xsl:stylesheet>
