<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:m="http://www.loc.gov/MARC21/slim" xmlns="http://www.loc.gov/mods/v3" exclude-result-prefixes="m">
  <xsl:template match="m:record">
    <mods>
      <xsl:for-each select="m:datafield[@tag='200']">
        <titleInfo>
          <xsl:for-each select="m:subfield[@code='a']"><title><xsl:value-of select="."/></title></xsl:for-each>
          <xsl:for-each select="m:subfield[@code='e']"><subTitle><xsl:value-of select="."/></subTitle></xsl:for-each>
        </titleInfo>
      </xsl:for-each>
      <xsl:for-each select="m:datafield[@tag='700' or @tag='701' or @tag='702']">
        <name type="personal">
          <namePart><xsl:value-of select="m:subfield[@code='a']"/><xsl:for-each select="m:subfield[@code='b']">, <xsl:value-of select="."/></xsl:for-each></namePart>
        </name>
      </xsl:for-each>
      <xsl:for-each select="m:datafield[@tag='210']">
        <originInfo>
          <xsl:for-each select="m:subfield[@code='a']"><place><placeTerm type="text"><xsl:value-of select="."/></placeTerm></place></xsl:for-each>
          <xsl:for-each select="m:subfield[@code='c']"><publisher><xsl:value-of select="."/></publisher></xsl:for-each>
          <xsl:for-each select="m:subfield[@code='d']"><dateIssued><xsl:value-of select="."/></dateIssued></xsl:for-each>
        </originInfo>
      </xsl:for-each>
      <xsl:for-each select="m:datafield[@tag='101']/m:subfield[@code='a']">
        <language><languageTerm type="code"><xsl:value-of select="."/></languageTerm></language>
      </xsl:for-each>
      <xsl:for-each select="m:datafield[@tag='010']/m:subfield[@code='a']">
        <identifier type="isbn"><xsl:value-of select="."/></identifier>
      </xsl:for-each>
    </mods>
  </xsl:template>
</xsl:stylesheet>
