<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <!-- Lists the books by by year, the newest first -->
  <xsl:output method="text"/>
  <xsl:param name="title" select="'Books'"/>
  <xsl:template match="/">
    <xsl:value-of select="concat($title, ': ', count(books/book))"/>
    <xsl:for-each select="books/book">
      <xsl:sort select="@year" order="descending"/>
      <xsl:text>&#10;</xsl:text>
      <xsl:value-of select="concat(@year, ' ', normalize-space(.))"/>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
