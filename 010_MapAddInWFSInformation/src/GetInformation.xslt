<?xml version="1.0" encoding="utf-8"?>
<!-- Shows a located element's information (the XML its data items make) as an HTML table: one
     row per value, a heading row per group; web addresses become links. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template match="/*" priority="1">
    <html>
      <body>
        <h3><xsl:value-of select="local-name()"/></h3>
        <table border="1" cellspacing="0" cellpadding="2">
          <xsl:apply-templates select="*"/>
        </table>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*[*]">
    <tr><th colspan="2" align="left"><xsl:value-of select="local-name()"/></th></tr>
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="*">
    <tr>
      <td><xsl:value-of select="local-name()"/></td>
      <td>
        <xsl:choose>
          <xsl:when test="starts-with(., 'http://') or starts-with(., 'https://')">
            <a href="{.}"><xsl:value-of select="."/></a>
          </xsl:when>
          <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
        </xsl:choose>
      </td>
    </tr>
  </xsl:template>
</xsl:stylesheet>
