/*
 * Turns one RTF control word, already split into key, numeric value and any trailing text, into
 * changes on the parser's working state and on the document being built. Picture and shape groups
 * are routed first. Then a few prefix families go to dedicated helpers, and everything else falls
 * into one switch on the key. Most cases edit buffered formats (text, paragraph, section, row,
 * cell), which later paragraph, cell, row and section ends copy into real document objects. Many
 * keywords only work after an earlier one has set a flag, a stack entry or a stored value, so
 * token order in the input matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syncfusion.Compression;
using System.Web;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
namespace Syncfusion.DocIO.DLS.Convertors
{
	internal partial class RtfParser
	{		private void ParseFormattingToken(string token, string tokenKey, string tokenValue, string tokenValue2)
		{
			// Dispatch order matters. While a picture group is open, every token goes to the
			// picture or shape parser. The prefix checks below also run before the switch, so a
			// token starting with line, chpgn, pgn, brdr or vert never reaches the switch.
			if (m_bIsPicture && !m_bIsShapePicture)
				ParsePictureToken(token, tokenKey, tokenValue);
			else if (m_bIsPicture && m_bIsShapePicture)
			{
				// Inside a shape picture, tokens that contain pic anywhere or begin with bin still
				// belong to the picture data; all other tokens describe the shape.
				if (token.Contains("pic") || token.StartsWith("bin"))
					ParsePictureToken(token, tokenKey, tokenValue);
				else
					ParseShapeToken(token, tokenKey, tokenValue);
			}
			else if (token.StartsWith("line"))
				ParseLineNumberingToken(token, tokenKey, tokenValue);
			else if (token.StartsWith("chpgn"))
			{
				// A chpgn inserts a page-number field into the current paragraph at once and gives
				// it the current character formatting.
				WField field = m_currParagraph.AppendField("", FieldType.FieldPage) as WField;
				this.CopyTextFormatToCharFormat(field.CharacterFormat, this.m_currTextFormat);
			}
			else if (token.StartsWith("pgn"))
				ParsePageNumberingToken(token, tokenKey, tokenValue);
			else if (token.StartsWith("brdr"))
				ParseParagraphBorders(token, tokenKey, tokenValue);
			else if (token.StartsWith("vert"))
				ParsePageVerticalAlignment(token, tokenKey, tokenValue);
			else
			{
				// While the custom properties group is open, only the property type is recorded.
				// Every other keyword returns here without touching document formatting. The check
				// reads m_token, not the token argument.
				if(m_bIsCustomProperties)
				{
				  if(m_token.StartsWith("proptype"))
                     m_currPropertyType = (PropertyType)System.Convert.ToInt64(tokenValue);
				  return;
				}
				// Cases mostly write into m_currTextFormat, m_currParagraphFormat, m_secFormat,
				// CurrRowFormat or CurrCellFormat. Convert.ToInt32 returns 0 for a null string, so
				// a keyword read with it and given no value behaves as if its value were 0.
				switch (tokenKey)
				{
					case @"s":
						// In the style sheet, an s keyword begins a new style definition. Fresh
						// style, paragraph, paragraph format and text format buffers are created,
						// and the name is cleared for the text that follows.
						if (m_currentTableType == RtfTableType.StyleSheet )
						{
							m_currStyleID = m_token;
							m_currStyle = new WParagraphStyle(m_document);
							m_currParagraph = new WParagraph(m_document);
							m_currParagraphFormat = new WParagraphFormat(m_document);
							m_currTextFormat = new TextFormat();
							m_styleName = string.Empty;
						}
						else
						{
							// Outside the style sheet, the style is looked up by m_token in the
							// table built from the style sheet. An unknown key applies nothing and
							// resets nothing.
							foreach (KeyValuePair<string, IWParagraphStyle> keyStyle in m_styleTable)
							{
								if (keyStyle.Key == m_token)
								{
									// Inside list text the existing paragraph format and break
									// character format are kept. Otherwise both are reset before
									// the style is applied, so direct formatting from earlier
									// keywords does not survive the style change.
									if (!m_bIsListText)
									{
										ResetParagraphFormat(m_currParagraphFormat);
										ResetCharacterFormat(this.CurrentPara.BreakCharacterFormat);
									}
									this.CurrentPara.ApplyStyle(keyStyle.Value.Name);
								}
							}
						}
          break;
					case @"cs":
						// A cs in the style sheet starts a character style. Unlike s, it leaves
						// the current paragraph and paragraph format buffers alone and only
						// replaces the text format.
						if (m_currentTableType == RtfTableType.StyleSheet)
						{
							
							m_currStyleID = m_token;
							m_currCharStyle = new WCharacterStyle(m_document);
							m_currTextFormat = new TextFormat();
							m_styleName = string.Empty;
						}
						else
						{
							// Outside the style sheet, only the matching character style's name is
							// stored on the current text format; an unknown key leaves the name
							// unchanged.
							foreach (KeyValuePair<string, WCharacterStyle> keyStyle in m_charStyleTable)
							{
                                if (keyStyle.Key == m_token)
                                {
                                    m_currTextFormat.CharacterStyleName = keyStyle.Value.Name;
                                }
							}
						}
         break;
					case @"cols":
						
						// cols appends that many columns of one width, computed by
						// GetEqualColumnWidth, to the columns already on the section, passing 36F
						// alongside each width. A cols with no value converts to 0 and adds none.
						float width = GetEqualColumnWidth(Convert.ToInt32(tokenValue));
						for (int i = 0; i < Convert.ToInt32(tokenValue); i++)
						{
							(this.CurrentSection as WSection).AddColumn(width, 36F, true);
						}
						// The first column becomes CurrColumn so that following colsx, colsr or
						// colw tokens have a target.
						if (this.CurrentSection.Columns.Count > 0)
							this.CurrColumn = this.CurrentSection.Columns[0];
					  break;
					case @"colno":
						// colno is one-based: colno2 selects Columns[1]. A number larger than the
						// column count leaves CurrColumn unchanged.
						if (this.CurrentSection.Columns.Count >= Convert.ToInt32(tokenValue))
							this.CurrColumn = this.CurrentSection.Columns[Convert.ToInt32(tokenValue) - 1];
					  break;
					case @"colsx":
					case @"colsr":
						// Both colsx and colsr set the space of whichever column is current, so
						// they depend on cols or colno having run first.
						this.CurrColumn.Space = ExtractTwipsValue(tokenValue);
					  break;
					case @"colw":
						// Any explicit column width turns off equal column widths for the whole
						// section, then sets only the current column's width.
						this.CurrentSection.PageSetup.EqualColumnWidth = false;
						this.CurrColumn.Width = ExtractTwipsValue(tokenValue);
					  break;
					case @"viewkind":
            // View kinds 1 and 3 both map to print layout. Numbers outside 0 to 5 leave the view
            // type as it was.
            switch (Convert.ToInt32(tokenValue)) 
					  {

					  case 0:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.None;
						  break;
					  case 1:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.PrintLayout;
						  break;
					  case 2:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.OutlineLayout;
						  break;
					  case 3:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.PrintLayout;
						  break;
					  case 4:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.NormalLayout;
						  break;
					  case 5:
						  m_document.ViewSetup.DocumentViewType = DocumentViewType.WebLayout;
						  break;
					  }
					  break;
					case @"viewscale":
						// The zoom percent is passed on as the integer value; a missing value
						// converts to 0.
						m_document.ViewSetup.SetZoomPercent(Convert.ToInt32(tokenValue));
					  break;
					case @"viewzk":
              // Zoom kinds outside 0 to 3 leave ZoomType unchanged.
              switch (Convert.ToInt32(tokenValue))
						{
						case 0:
							m_document.ViewSetup.ZoomType = ZoomType.None;
							break;
						case 1:
							m_document.ViewSetup.ZoomType = ZoomType.FullPage;
							break;
						case 2:
							m_document.ViewSetup.ZoomType = ZoomType.PageWidth;
							break;
						case 3:
							m_document.ViewSetup.ZoomType = ZoomType.TextFit;
                            break;
						}
					  break;
					case @"facingp":
						// facingp and lndscpsxn write into the buffered m_secFormat rather than
						// straight onto CurrentSection, unlike titlepg below.
						this.m_secFormat.DifferentOddAndEvenPage = true;
					  break;
					case @"lndscpsxn":
						this.m_secFormat.PageOrientation = PageOrientation.Landscape;
					  break;
					case @"titlepg":
						// titlepg writes directly to the current section, and also sets
						// LinkToPrevious on its headers and footers.
						this.CurrentSection.PageSetup.DifferentFirstPage = true;
						this.CurrentSection.HeadersFooters.LinkToPrevious = true;
					  break;
					case @"header":
					case @"headerr":
						// Each header or footer keyword marks its group with a brace on
						// m_headerFooterStack. It then redirects m_textBody to the matching header
						// or footer body, so following paragraphs land there instead of in the
						// main text.
						m_bIsHeader = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.OddHeader;
						m_textBody = this.CurrentSection.HeadersFooters.OddHeader;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 22);
						// Existing items in that header or footer are cleared first, so a repeated
						// header keyword replaces the content rather than appending to it.
						m_textBody.Items.Clear();
					  break;
					// The l forms pair with the even-page body and the f forms with the first-page
					// body. Plain header and footer and their r forms use the odd-page body.
					case @"headerl":
						m_bIsHeader = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.EvenHeader;
						m_textBody = this.CurrentSection.HeadersFooters.EvenHeader;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 22);
						m_textBody.Items.Clear();
					  break;
					case @"headerf":
						m_bIsHeader = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.FirstPageHeader;
						m_textBody = this.CurrentSection.HeadersFooters.FirstPageHeader;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 22);
						m_textBody.Items.Clear();
					  break;
					// Footers follow the header pattern but set m_bIsFooter and pass 20 instead of
					// 22 to SetTriggerElement.
					case @"footerl":
						m_bIsFooter = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.EvenFooter;
						m_textBody = this.CurrentSection.HeadersFooters.EvenFooter;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 20);
						m_textBody.Items.Clear();
					  break;
					case @"footerf":
						m_bIsFooter = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.FirstPageFooter;
						m_textBody = this.CurrentSection.HeadersFooters.FirstPageFooter;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 20);
						m_textBody.Items.Clear();
					  break;
					case @"footer":
					case @"footerr":
						m_bIsFooter = true;
						m_headerFooterStack.Push("{");
						m_headerFooterType = HeaderFooterType.OddFooter;
						m_textBody = this.CurrentSection.HeadersFooters.OddFooter;
						m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 20);
						m_textBody.Items.Clear();
					  break;
					case @"atrfstart":
						// A comment range start with no id is ignored.
						if (tokenValue == null)
							return;
						string cmtId = tokenValue;
						WCommentMark commentStart = new WCommentMark((WordDocument)m_document, cmtId);
						commentStart.Type = CommentMarkType.CommentStart;
						commentStart.CommentId = cmtId;
						// The start id is remembered so atrfend can check it. The mark goes into
						// the current paragraph, when there is one, and is pushed on commentstack
						// so annotation can link it later.
						CommentStartIdList.Add(cmtId);
						if (this.CurrentPara != null)
						{
							CurrentPara.Items.Add(commentStart);
						}
						m_isCommentRangeStart = true;
						commentstack.Push(commentStart);
					  break;
					case @"atrfend":
						{
							if (tokenValue == null)
								return;
							string commentid = tokenValue;
							// If comment link text was collected and a text format is saved, the
							// top saved format is popped back into m_currTextFormat.
							// CommentLinkText is cleared either way.
							if (this.CurrentPara != null && CommentLinkText != string.Empty && m_textFormatStack.Count > 0)
							{
								m_currTextFormat = m_textFormatStack.Pop();
							}
							CommentLinkText = string.Empty;
							// An end mark is created only for an id whose start was seen; an
							// unmatched atrfend adds nothing. The end mark is pushed after its
							// start, so it sits above the start on commentstack.
							if (this.CommentStartIdList != null && this.CommentStartIdList.Contains(commentid))
							{
								WCommentMark commentMarkEnd = new WCommentMark((WordDocument)m_document, commentid, CommentMarkType.CommentEnd);
								commentMarkEnd.CommentId = commentid;
								if (this.CurrentPara != null)
								{
									CurrentPara.Items.Add(commentMarkEnd);
								}
								commentstack.Push(commentMarkEnd);
							}
						}
						m_isCommentRangeStart = false;
						break;
					case @"atnid":
						// atnid, atnauthor and annotation each create the comment on first use, so
						// whichever comes first in the group allocates it. atnid creates it even
						// without a value.
						if (CurrentComment == null)
							CurrentComment = new WComment(m_document);
						if (tokenValue != null)
						{
							CurrentComment.Format.UserInitials = tokenValue;
						}
					  break;
					case @"atnauthor":
						if (tokenValue != null)
						{
							if (CurrentComment == null)
								CurrentComment = new WComment(m_document);
							CurrentComment.Format.User = tokenValue;
						}
					  break;
					case @"annotation":
						// An annotation with a tag finishes the anchoring paragraph in the current
						// body. Parsing then switches into the comment's own text body with a new
						// paragraph.
						if (tokenValue != null)
						{
							if (CurrentComment == null)
								CurrentComment = new WComment(m_document);
							CurrentComment.Format.TagBkmk = tokenValue;
							// The current paragraph is added to its body before m_textBody is
							// swapped, so it stays in the outer body rather than in the comment.
							m_textBody.Items.Add(this.CurrentPara);
							m_document.SetTriggerElement(ref m_document.m_notSupportedElementFlag, 4);
							m_document.SetTriggerElement(ref m_document.m_supportedElementFlag_1, 10);
							// Records whether the outer body was the current table cell.
							if (m_textBody == m_currCell)
							{
								m_isCommentOwnerParaIsCell = true;
							}
							else
								m_isCommentOwnerParaIsCell = false;
							m_textBody = CurrentComment.TextBody;
							CurrentPara = new WParagraph(m_document);
							// The top of commentstack should be the end mark and the entry below
							// it the start mark, matching the push order of atrfstart and atrfend.
							// Each is linked to the comment and popped only if its type matches.
							// Example: stack start, end gives RangeEnd first, then RangeStart.
							if (this.commentstack.Count > 0)
							{
								WCommentMark commentMarkEnd = this.commentstack.Peek();
								if (commentMarkEnd.Type == CommentMarkType.CommentEnd)
								{
									CurrentComment.CommentRangeEnd = commentMarkEnd;
									commentMarkEnd.Comment = CurrentComment;
									commentstack.Pop();
								}
							}
							if (this.commentstack.Count > 0)
							{
								WCommentMark commentMarkStart = this.commentstack.Peek();
								if (commentMarkStart.Type == CommentMarkType.CommentStart)
								{
									CurrentComment.CommentRangeStart = commentMarkStart;
									commentMarkStart.Comment = CurrentComment;
									commentstack.Pop();
								}
							}
						}
						// m_isCommentReference is set even when annotation carries no tag.
						m_isCommentReference = true;
					  break;
					case @"atnref":
						if (tokenValue == null)
							return;
						// atnref tags the comment already created by atnid, atnauthor or
						// annotation, and clears any collected link text.
						CurrentComment.Format.TagBkmk = tokenValue;
						m_isCommentReference = true;
						CommentLinkText = string.Empty;
					  break;
					case @"atnparent":
						if (tokenValue == null)
							return;
						// atnparent only marks the comment as nested; the parent value itself is
						// not stored here.
						m_isNestedComment = true;
					  break;
					case @"pard":
						// pard resets paragraph formatting through ParseParagraphStart, except
						// inside list text, where the list paragraph's settings are kept.
						if (!m_bIsListText)
							ParseParagraphStart();
					  break;
					case @"phmrg":
						// Frame anchors are stored as codes. Horizontal: 1 for margin, 0 for
						// column, 2 for page. Vertical: 0 for margin, 1 for page, 2 for paragraph.
						m_currParagraphFormat.FrameHorizontalPos = 1;
					  break;
					case @"phcol":
						m_currParagraphFormat.FrameHorizontalPos = 0;
					  break;
					case @"phpg":
						m_currParagraphFormat.FrameHorizontalPos = 2;
					  break;
					case @"pvmrg":
						m_currParagraphFormat.FrameVerticalPos = 0;
					  break;
					case @"pvpg":
						m_currParagraphFormat.FrameVerticalPos = 1;
					  break;
					case @"pvpara":
						m_currParagraphFormat.FrameVerticalPos = 2;
					  break;
					case @"absw":
						// Frame size, position and distance keywords without a value return
						// without changing the frame.
						if (tokenValue == null)
							return;
						m_currParagraphFormat.FrameWidth = ExtractTwipsValue(tokenValue);
					  break;
					case @"absh-":
						if (tokenValue == null)
							return;
						// absh- gives an exact height taken from the magnitude of the value.
						m_currParagraphFormat.FrameHeight = ExtractTwipsValue(tokenValue);
					  break;
					case @"absh":
						if (tokenValue == null)
							return;
                        // value = H | 0x8000 where H holds the absolute value of the value
						float height = Single.Parse(tokenValue, NumberStyles.Number, CultureInfo.InvariantCulture);
						if (height == 0)
							return;
						// absh flags the height with 0x8000 before dividing by 20. For absh240
						// this is 240 | 32768 = 33008, giving 1650.4. A zero height returns early
						// and keeps the earlier height.
						m_currParagraphFormat.FrameHeight = ((short)height | 0x8000) / 20f;
					  break;
					case @"posnegx-":
						if (tokenValue == null)
							return;
						// posnegx- and posnegy- store the negated converted distance.
						m_currParagraphFormat.FrameX = -ExtractTwipsValue(tokenValue);
					  break;
					case @"posx":
						if (tokenValue == null)
							return;
						m_currParagraphFormat.FrameX = ExtractTwipsValue(tokenValue);
					  break;
					case @"posxc":
						// Named horizontal alignments are stored as fixed values instead of a
						// measured distance: left 0, center -4, right -8, inside -12, outside -16.
						m_currParagraphFormat.FrameX = -4f;
					  break;
					case @"posxi":
						m_currParagraphFormat.FrameX = -12f;
					  break;
					case @"posxo":
						m_currParagraphFormat.FrameX = -16f;
					  break;
					case @"posxr":
						m_currParagraphFormat.FrameX = -8f;
					  break;
					case @"posxl":
						m_currParagraphFormat.FrameX = 0f;
					  break;
					case @"posnegy-":
						if (tokenValue == null)
							return;
						m_currParagraphFormat.FrameY = -ExtractTwipsValue(tokenValue);
					  break;
					case @"posy":
						if (tokenValue == null)
							return;
						m_currParagraphFormat.FrameY = ExtractTwipsValue(tokenValue);
					  break;
					case @"posyil":
						// Named vertical alignments likewise use fixed values: inline 0, top -4,
						// center -8, bottom -12, inside -16, outside -20.
						m_currParagraphFormat.FrameY = 0f;
					  break;
					case @"posyt":
						m_currParagraphFormat.FrameY = -4f;
					  break;
					case @"posyc":
						m_currParagraphFormat.FrameY = -8f;
					  break;
					case @"posyb":
						m_currParagraphFormat.FrameY = -12f;
					  break;
					case @"posyin":
						m_currParagraphFormat.FrameY = -16f;
					  break;
					case @"posyout":
						m_currParagraphFormat.FrameY = -20f;
					  break;
					case @"dfrmtxtx":
						if (tokenValue == null)
							return;
						// Horizontal and vertical distance from surrounding text are converted
						// like the other frame distances.
						m_currParagraphFormat.FrameHorizontalDistanceFromText = ExtractTwipsValue(tokenValue);
					  break;
					case @"dfrmtxty":
						if (tokenValue == null)
							return;
						m_currParagraphFormat.FrameVerticalDistanceFromText = ExtractTwipsValue(tokenValue);
					  break;
					case @"nowrap":
						// The wrap keywords each select one FrameWrapMode; the last one seen wins.
						m_currParagraphFormat.WrapFrameAround = FrameWrapMode.None;
					  break;
					case @"wrapdefault":
						m_currParagraphFormat.WrapFrameAround = FrameWrapMode.Auto;
					  break;
					case @"wraptight":
						m_currParagraphFormat.WrapFrameAround = FrameWrapMode.Tight;
					  break;
					case @"wrapthrough":
						m_currParagraphFormat.WrapFrameAround = FrameWrapMode.Through;
					  break;
					case @"wraparound":
						m_currParagraphFormat.WrapFrameAround = FrameWrapMode.Around;
					  break;
					case @"plain":
						// plain discards all character formatting by starting a new TextFormat.
						// Outside list text the new format is also pushed on m_textFormatStack;
						// inside list text it is not saved.
						m_currTextFormat = new TextFormat();
						if (m_bIsListText) 
						return;
						m_textFormatStack.Push(m_currTextFormat);
					  break;
					case @"par":
						// Field text still waiting in m_currentFieldGroupData is parsed before the
						// paragraph ends, so it lands in the paragraph being closed. The buffer is
						// then emptied.
						if (IsFieldGroup && m_currentFieldGroupData != string.Empty)
						{
							ParseFieldGroupData(m_currentFieldGroupData);
							m_currentFieldGroupData = string.Empty;
						}
						this.ParseParagraphEnd();
					  break;
					case @"rtlch":
						m_currTextFormat.Bidi = ThreeState.True;
					  break;
					case @"ltrch":
						m_currTextFormat.Bidi = ThreeState.False;
					  break;
					case @"expnd":
					case @"expndtw":
						if (tokenValue == null)
							return;
						// expnd goes through ExtractQuaterPointsValue and expndtw through
						// ExtractTwipsValue. The dash variants negate the same conversions.
						m_currTextFormat.CharacterSpacing = tokenKey == @"expnd" ? ExtractQuaterPointsValue(tokenValue) : ExtractTwipsValue(tokenValue);
					  break;
					case @"expnd-":
					case @"expndtw-":
						if (tokenValue == null)
							return;
						m_currTextFormat.CharacterSpacing = tokenKey == @"expnd-" ? -ExtractQuaterPointsValue(tokenValue) : -ExtractTwipsValue(tokenValue);
					  break;
					case @"shad":
						// Toggle keywords follow one pattern: a value of 0 switches the property
						// off, while no value or any other number switches it on.
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Shadow = false;
							return;
						}
						m_currTextFormat.Shadow = true;
					  break;
					case @"sa":
						// A bare sa without a value stores 0.
						float spaceAfter = 0;
						if (tokenValue != null)
							spaceAfter = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(9, spaceAfter);
					  break;
					case @"saauto":
						// saauto acts only on a value of 1. Any other value returns without
						// clearing an earlier SpaceAfterAuto; sbauto behaves the same.
						if (Convert.ToInt32(tokenValue) != 1)
							return;
						m_currParagraphFormat.SpaceAfterAuto = true;
					  break;
					case @"sb":
						float spaceBefore = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(8, spaceBefore);
					  break;
					case @"sbauto":
						if (Convert.ToInt32(tokenValue) != 1)
							return;
						m_currParagraphFormat.SpaceBeforeAuto = true;
					  break;
					case @"fs":
						float fontSize = 0;
						if (tokenValue != null)
							fontSize = Single.Parse(tokenValue, CultureInfo.InvariantCulture) / 2;
						m_currTextFormat.FontSize = fontSize;
						// Some tokens carry trailing text in tokenValue2. It becomes m_token and
						// is parsed as document content, so the text is kept after the formatting
						// is applied.
						if (tokenValue2 == null)
							return;
						m_token = tokenValue2;
						ParseDocumentElement(tokenValue2);
					  break;
					case @"sl":
						// sl with a nonzero value sets at-least spacing of that size. sl0 or no
						// value resets to 12 with the Multiple rule.
						m_bIsLinespacingRule = true;
						float lineSpacing = ExtractTwipsValue(tokenValue);
						if (lineSpacing != 0)
						{
							m_currParagraphFormat.SetPropertyValue(52, lineSpacing);
							m_currParagraphFormat.LineSpacingRule = LineSpacingRule.AtLeast;
							return;
						}
						m_currParagraphFormat.SetPropertyValue(52, 12.0f);
						m_currParagraphFormat.LineSpacingRule = LineSpacingRule.Multiple;
                    break;
					case @"sl-":
						m_bIsLinespacingRule = true;
						// sl- is exact spacing, stored as a negative number, which slmult later
						// reads to keep the Exactly rule. A zero value changes only
						// m_bIsLinespacingRule.
						float exactLineSpacing = ExtractTwipsValue(tokenValue);
						if (exactLineSpacing == 0)
							return;
						m_currParagraphFormat.SetPropertyValue(52, -exactLineSpacing);
						m_currParagraphFormat.LineSpacingRule = LineSpacingRule.Exactly;
					  break;
					case @"slmult":
						m_bIsLinespacingRule = true;
						// slmult is read against the spacing already set. A negative spacing keeps
						// Exactly whatever the value. Otherwise 1 selects Multiple, 0 selects
						// AtLeast, and other values change nothing.
						int multiple = Convert.ToInt32(tokenValue);
						if (m_currParagraphFormat.LineSpacing < 0)
						{
							m_currParagraphFormat.LineSpacingRule = LineSpacingRule.Exactly;
							return;
						}
						if (multiple == 1)
						{
							 m_currParagraphFormat.LineSpacingRule = LineSpacingRule.Multiple;
							 return;
						}
						if (multiple != 0)
							return;
						 m_currParagraphFormat.LineSpacingRule = LineSpacingRule.AtLeast;
						return;
					case @"f":
						// When tokenValue2 is present, the lookup key is rebuilt from tokenKey and
						// tokenValue alone. A matching font sets CurrRtfFont and the trimmed font
						// family; an unknown key leaves both as they were.
						foreach (KeyValuePair<string, RtfFont> font in m_fontTable)
						{
							if(tokenValue2 != null)
								token = tokenKey + tokenValue;
							if (font.Key == token)
							{
								CurrRtfFont = font.Value;
								m_currTextFormat.FontFamily = CurrRtfFont.FontName.Trim();
							}
						}
						if (tokenValue2 == null) 
							return;
						m_token = tokenValue2;
						ParseDocumentElement(tokenValue2);
					  break;
					case @"cf":
						// cf0, or cf with no value, forces black. Other indexes are looked up in
						// the color table, with a new empty RtfColor when the index is missing,
						// and ApplyColorTable applies the result.
						if (Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.FontColor = Color.Black;
						}
						else
						{
							int colorNumber = Convert.ToInt32(tokenValue);
							CurrColorTable = new RtfColor();
							foreach (KeyValuePair<int, RtfColor> color in m_colorTable)
							{
								if (color.Key == colorNumber)
									CurrColorTable = color.Value;
							}
							ApplyColorTable(CurrColorTable);
						}
						if (tokenValue2 == null) 
							return;
						m_token = tokenValue2; 
						ParseDocumentElement(tokenValue2);						
					  break;
					case @"u":
						// Each u character first reloads m_unicodeCount from the innermost uc
						// value, so the count declared for the current scope is used for what
						// follows.
						if (m_unicodeCountStack.Count > 0)
							m_unicodeCount = m_unicodeCountStack.Peek();
						// A positive value is cast straight to a char: u233 gives the character
						// with code 233.
						string unicodechar = ((char)Convert.ToInt32(tokenValue)).ToString();
						ParseDocumentElement(unicodechar);
					  break;
					case @"bullet":
						// The bullet keyword appends the character with code 8226 as a new run
						// with the current formatting.
						string bullet = ((char)8226).ToString();
						tr = CurrentPara.AppendText(bullet);
						CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
					  break;
					case @"u*":
						// u* packs the value into a 16-bit integer and decodes its two bytes in
						// the code page from GetCodePage. On a little-endian machine with an
						// ASCII-compatible code page, u*65 gives bytes 65 and 0, and stripping the
						// null leaves A.
						Encoding encoding = Encoding.GetEncoding(GetCodePage());
						Byte[] array = BitConverter.GetBytes(Convert.ToInt16(tokenValue));
						string unicodeString = encoding.GetString(array, 0, array.Length);
						unicodeString = unicodeString.Replace("\0", "");
						ParseDocumentElement(unicodeString);
					  break;
					case @"u-":
						if (m_unicodeCountStack.Count > 0)
							m_unicodeCount = m_unicodeCountStack.Peek();
						// RTF writes code units above 32767 as negative numbers, which arrive here
						// as u- with the magnitude. u-3913 becomes 65536 - 3913 = 61623.
						string unicodecharminus = ((char)(65536 - Convert.ToInt32(tokenValue))).ToString();
						ParseDocumentElement(unicodecharminus);
					  break;
					case @"uc":
						// uc pushes rather than replaces, so u reads the most recent value. This
						// method never pops the stack.
						m_unicodeCountStack.Push(Convert.ToInt32(tokenValue));
					  break;
					case @"ql":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;
					  break;
					case @"qc":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
					  break;
					case @"qr":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
					  break;
					case @"qj":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.Justify;
					  break;
					case @"qd":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.Distribute;
					  break;
					case @"qk":
						// qk maps 0 to low, 10 to medium and every other value to high
						// justification.
						byte jc = Convert.ToByte(tokenValue);
						if (jc == 0) 
							m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.JustifyLow;
						else if (jc == 10) 
							m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.JustifyMedium;
						else 
							m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.JustifyHigh;
					  break;
					case @"qt":
						m_currParagraphFormat.HorizontalAlignment = HorizontalAlignment.ThaiJustify;
					  break;
					case @"tx":
						if (m_bIsListLevel || m_bIsListText)
							return;
						// Tab stops are built in order: alignment and leader keywords modify
						// CurrTabFormat, then tx fixes its position, stores it under the next key
						// (1, 2, 3...) and starts a fresh TabFormat. Tab definitions inside list
						// text or list levels are ignored.
						CurrTabFormat.TabPosition = ExtractTwipsValue(tokenValue);
						m_tabCollection.Add(m_tabCollection.Count + 1, m_currTabFormat);
						CurrTabFormat = new TabFormat();
					  break;
					case @"tqc":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabJustification = TabJustification.Centered;
					  break;
					case @"tqr":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabJustification = TabJustification.Right;
					  break;
					case @"tqdec":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabJustification = TabJustification.Decimal;
					  break;
					case @"tb":
						if (m_bIsListText || m_bIsListLevel)
							return;
						// tb sets a bar alignment and its position on CurrTabFormat in one step.
						CurrTabFormat.TabJustification = TabJustification.Bar;
						CurrTabFormat.TabPosition = ExtractTwipsValue(tokenValue);
					  break;
					case @"tlmdot":
					case @"tldot":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabLeader = TabLeader.Dotted;
					  break;
					case @"tleq":
					case @"tlhyph":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabLeader = TabLeader.Hyphenated;
					  break;
					case @"tlul":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabLeader = TabLeader.Single;
					  break;
					case @"tlth":
						if (m_bIsListText || m_bIsListLevel)
							return;
						CurrTabFormat.TabLeader = TabLeader.Heavy;
					  break;
					case @"tab":
						// Pending field text is flushed before the tab, just as for par, so the
						// tab follows it in the paragraph.
						if (IsFieldGroup && m_currentFieldGroupData != string.Empty)
						{
							ParseFieldGroupData(m_currentFieldGroupData);
							m_currentFieldGroupData = string.Empty;
						}
						// Tab characters are dropped in the style sheet and inside list text or
						// list levels.
						if (m_currentTableType == RtfTableType.StyleSheet ||
                            m_bIsListText || m_bIsListLevel)
							return;
						// m_tabCount pairs the n-th tab character with the n-th defined stop. With
						// two stops defined, a third tab takes the plain branch and is appended
						// without adding a stop.
						++m_tabCount;
						if (m_tabCollection.Count == 0 || m_tabCount > m_tabCollection.Count)
						{
							tr = CurrentPara.AppendText(ControlChar.Tab);
							CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
							return;
						}
						// After SortTabCollection reorders the collection, the stop whose key
						// equals m_tabCount is added to the paragraph's tabs, and a tab run with
						// the current format follows.
						SortTabCollection();
						foreach (KeyValuePair<int, TabFormat> tab in m_tabCollection)
						{
							if (tab.Key == m_tabCount)
							{
								this.CurrentPara.ParagraphFormat.Tabs.AddTab(tab.Value.TabPosition, tab.Value.TabJustification, tab.Value.TabLeader);
								tr = CurrentPara.AppendText(ControlChar.Tab);
								CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
							}
						}
					break;
					case @"fi-":
                        // fi- stores the negated indent, giving a hanging first line.
                        float firstLineIndent = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(5, -firstLineIndent);
					  break;
					case @"fi":
                        firstLineIndent = ExtractTwipsValue(tokenValue);
                        m_currParagraphFormat.SetPropertyValue(5, firstLineIndent);
					  break;
					case @"cufi":
					  // cufi, culi and curi are accepted but have no effect.
					  break;
					case @"li":
                        float leftInd = ExtractTwipsValue(tokenValue);
						// li, ri and their dash forms store the converted indent through
						// SetPropertyValue, negating it for the dash forms.
						m_currParagraphFormat.SetPropertyValue(2, leftInd);
					  break;
					case @"li-":
                        leftInd = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(2, -leftInd);
					  break;
					case @"culi":
					  break;
					case @"ri":
                        float rightIndent = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(3, rightIndent);
					  break;
					case @"ri-":
                        rightIndent = ExtractTwipsValue(tokenValue);
						m_currParagraphFormat.SetPropertyValue(3, -rightIndent);
					  break;
					case @"curi":
					  break;
					case @"indmirror":
						m_currParagraphFormat.MirrorIndents = true;
					  break;
					case @"hyphpar":
						// hyphpar0 suppresses automatic hyphenation. A nonzero value returns
						// without undoing an earlier suppression.
						int hyp = GetIntValue(tokenValue);
						if (hyp != 0)
							return;
						m_currParagraphFormat.SuppressAutoHyphens = true;
					  break;
					case @"keep":
						m_currParagraphFormat.Keep = true;
					  break;
					case @"keepn":
						m_currParagraphFormat.KeepFollow = true;
					  break;
					case @"outlinelevel":
					case @"level":
						// Outline level and level keywords share ParseOutLineLevel, which receives
						// the full token as well as key and value.
						ParseOutLineLevel(token, tokenKey, tokenValue);
					  break;
					case @"pagebb":
						m_currParagraphFormat.PageBreakBefore = true;
					  break;
					case @"contextualspace":
						m_currParagraphFormat.ContextualSpacing = true;
					  break;
					case @"widctlpar":
						m_currParagraphFormat.WidowControl = true;
					  break;
					case @"nowidctlpar":
						m_currParagraphFormat.WidowControl = false;
					  break;
					case @"nowwrap":
						m_currParagraphFormat.WordWrap = false;
					  break;
					case @"page":
						// Page and column breaks are appended to the current paragraph immediately
						// rather than buffered in a format.
						CurrentPara.AppendBreak(BreakType.PageBreak);
					  break;
					case @"column":
						CurrentPara.AppendBreak(BreakType.ColumnBreak);
					  break;
					case @"shading":
						// shading passes its number to GetTextureStyle, while the bg keywords pick
						// a texture directly. The last one seen wins.
						m_currParagraphFormat.TextureStyle = GetTextureStyle(Convert.ToInt32(tokenValue));
					  break;
					case @"bgcross":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureCross;
					  break;
					case @"bgdkcross":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkCross;
					  break;
					case @"bgdkdcross":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkDiagonalCross;
					  break;
					case @"bgdkbdiag":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkDiagonalDown;
					  break;
					case @"bgdkfdiag":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkDiagonalUp;
					  break;
					case @"bgdkhoriz":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkHorizontal;
					  break;
					case @"bgdkvert":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDarkVertical;
					  break;
					case @"bgdcross":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDiagonalCross;
					  break;
					case @"bgbdiag":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDiagonalDown;
					  break;
					case @"bgfdiag":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureDiagonalUp;
					  break;
					case @"bghoriz":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureHorizontal;
					  break;
					case @"bgvert":
						m_currParagraphFormat.TextureStyle = TextureStyle.TextureVertical;
					  break;
					case @"caps":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.AllCaps = ThreeState.False;
							return;
						}
						m_currTextFormat.AllCaps = ThreeState.True;
					  break;
					case @"scaps":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.SmallCaps = ThreeState.False;
							return;
						}
						m_currTextFormat.SmallCaps = ThreeState.True;
					  break;
					case @"charscalex":
						if (tokenValue == null)
							return;
						// Character scaling is stored as the raw integer; a missing value keeps
						// the earlier scaling.
						m_currTextFormat.Scaling = Convert.ToInt32(tokenValue);
					  break;
					case @"b":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Bold = ThreeState.False;
							return;
						}
						m_currTextFormat.Bold = ThreeState.True;
					  break;
					case @"i":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Italic = ThreeState.False;
							return;
						}
						m_currTextFormat.Italic = ThreeState.True;
					  break;
					case @"ul":
						// ul0 turns underlining off and clears its style. ul with no value or a
						// nonzero value gives a single underline.
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Underline = ThreeState.False;
							m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.Underline = ThreeState.True;
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Single;
					  break;
					case @"ulnone":
						// ulnone clears both the flag and the style regardless of any value.
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
						m_currTextFormat.Underline = ThreeState.False;
					  break;
					case @"uldb":
						// Styled underline keywords set only UnderlineStyle and leave the
						// Underline flag as it was. A 0 value sets the style to None.
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}

						m_currTextFormat.UnderlineStyle = UnderlineStyle.Double;
					  break;
					case @"uld":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Dotted;
					  break;
					case @"uldash":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Dash;
					  break;
					case @"uldashd":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DotDash;
					  break;
					case @"uldashdd":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DotDotDash;
					  break;
					case @"ulwave":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Wavy;
					  break;
					case @"ulhwave":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.WavyHeavy;
					  break;
					case @"ulldash":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DashLong;
					  break;
					case @"ulth":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Thick;
					  break;
					case @"ulthd":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DottedHeavy;
					  break;
					case @"ululdbwave":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.WavyDouble;
					  break;
					case @"ulw":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.Words;
					  break;
					case @"ulthldash":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DashLongHeavy;
					  break;
					case @"ulthdashdd":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DotDotDashHeavy;
					  break;
					case @"ulthdashd":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DotDashHeavy;
					  break;
					case @"ulthdash":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
						m_currTextFormat.UnderlineStyle = UnderlineStyle.None;
							return;
						}
						m_currTextFormat.UnderlineStyle = UnderlineStyle.DashHeavy;
					  break;
					case @"sub":
						m_currTextFormat.SubSuperScript = SubSuperScript.SubScript;
					  break;
					case @"super":
						m_currTextFormat.SubSuperScript = SubSuperScript.SuperScript;
					  break;
					case @"nosupersub":
						m_currTextFormat.SubSuperScript = SubSuperScript.None;
					  break;
					case @"up":
						if (tokenValue != null) 
						{
							// up and dn take half points: up6 raises by 3 and dn4 lowers by 2.
							// Without a value they use 3 and -3.
							m_currTextFormat.Position = Convert.ToInt32(tokenValue) / 2f;
							return;
						}
						m_currTextFormat.Position = 3;//For reading MS Word Generated RTF
					  break;
					case @"lang":
						if (tokenValue == null)
							return;
                        // lang, langfenp and langfe are parsed as 16-bit ids. A missing value
                        // keeps the current id; a number outside the Int16 range throws.
                        m_currTextFormat.LocalIdASCII = Convert.ToInt16(tokenValue);
					  break;
					case @"langfenp":
						if (tokenValue == null)
							return;
						m_currTextFormat.LocalIdForEast = Convert.ToInt16(tokenValue);
					  break;
					case @"langfe":
						if (tokenValue == null)
							return;
						m_currTextFormat.LidBi = Convert.ToInt16(tokenValue);
					  break;
					case @"dn":
						if (tokenValue != null) 
						{
							m_currTextFormat.Position = -(Convert.ToInt32(tokenValue) / 2f);
						}
						else
						{
						  m_currTextFormat.Position = -3;//For reading MS Word Generated RTF
						}					  
					  break;
					case @"strike":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Strike = ThreeState.False;
							return;
						}
						m_currTextFormat.Strike = ThreeState.True;
					  break;
					case @"striked":
						// 1-DoubleStrike, 0-Remove DoubleStrike
						int dstrike = Convert.ToInt32(tokenValue);
						// striked acts only on 1 and 0, and other values leave DoubleStrike
						// unchanged. A missing value converts to 0 and clears it.
						switch (dstrike) 
						{
						case 1:
                            m_currTextFormat.DoubleStrike =  ThreeState.True;
							break;
						case 0:
                            m_currTextFormat.DoubleStrike = ThreeState.False;
							break;
						}
						break;
					case @"embo":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Emboss = ThreeState.False;
							return;
						}
						m_currTextFormat.Emboss = ThreeState.True;
			          break;
					case @"impr":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
						{
							m_currTextFormat.Engrave = ThreeState.False;
							return;
						}
						m_currTextFormat.Engrave = ThreeState.True;
					  break;
					case @"sectd":
						// sectd resets section formatting through ParseSectionStart.
						ParseSectionStart();
					  break;
					case @"sbknone":
						// Section break kinds go straight to the current section, not to
						// m_secFormat.
						this.CurrentSection.BreakCode = SectionBreakCode.NoBreak;
					  break;
					case @"sbkcol":
						this.CurrentSection.BreakCode = SectionBreakCode.NewColumn;
					  break;
					case @"sbkpage":
						this.CurrentSection.BreakCode = SectionBreakCode.NewPage;
					  break;
					case @"sbkeven":
						this.CurrentSection.BreakCode = SectionBreakCode.EvenPage;
					  break;
					case @"sbkodd":
						this.CurrentSection.BreakCode = SectionBreakCode.Oddpage;
					  break;
					case @"sect":
						// sect closes the section in a fixed order. The paragraph in progress is
						// reset, formatted, checked for table state and added. Then the section is
						// added and formatted, and a new WSection becomes current. Adding the
						// paragraph before the section keeps it in the section that is closing.
						this.ResetParagraphFormat(m_currParagraphFormat);
						this.ResetCharacterFormat(this.CurrentPara.BreakCharacterFormat);
						this.CopyParagraphFormatting(m_currParagraphFormat, this.CurrentPara.ParagraphFormat);
						ProcessTableInfo();
						AddNewParagraph(this.CurrentPara);
						AddNewSection(this.CurrentSection);
						ApplySectionFormatting();
						m_currSection = new WSection(m_document);
						// If formats were stacked, the stack is cut down to one fresh paragraph
						// format, so nothing stacked in the old section carries over. With an
						// empty stack, m_currParagraphFormat is kept.
						if (m_paragraphFormatStack.Count > 0)
						{
							m_paragraphFormatStack.Clear();
							this.m_currParagraphFormat = new WParagraphFormat(m_document);
							m_paragraphFormatStack.Push(m_currParagraphFormat);
						}
				
					  break;
					case @"binfsxn":
						// Paper tray numbers are parsed as invariant floats and floored, so 1.7
						// gives tray 1.
						m_secFormat.FirstPageTray = (int)Math.Floor(float.Parse(tokenValue, CultureInfo.InvariantCulture));
					  break;
					case @"binsxn":
						m_secFormat.OtherPagesTray = (int)Math.Floor(float.Parse(tokenValue, CultureInfo.InvariantCulture));
					  break;
					case @"marglsxn":
					case @"margl":
						// The section and document forms of each margin and page size keyword
						// write the same m_secFormat field, so the later one in the input wins.
						m_secFormat.LeftMargin = ExtractTwipsValue(tokenValue);
					  break;
					case @"margtsxn":
					case @"margt":
						m_secFormat.TopMargin = ExtractTwipsValue(tokenValue);
					  break;
					case @"margrsxn":
					case @"margr":
						m_secFormat.RightMargin = ExtractTwipsValue(tokenValue);
					  break;
					case @"margbsxn":
					case @"margb":
						m_secFormat.BottomMargin = ExtractTwipsValue(tokenValue);
					  break;
					case @"gutter":
						// gutter goes straight to the current section's margins, unlike the other
						// margin keywords.
						this.CurrentSection.PageSetup.Margins.Gutter = ExtractTwipsValue(tokenValue);
					  break;
					case @"gutterprl":
						// gutterprl is document-wide and goes to DOP rather than to a section.
						this.m_document.DOP.GutterAtTop = true;
					  break;
					case @"pgwsxn":
					case @"paperw":
						 m_secFormat.PageSize.Width = ExtractTwipsValue(tokenValue);
					  break;
					case @"pghsxn":
					case @"paperh":
						m_secFormat.PageSize.Height = ExtractTwipsValue(tokenValue);
					  break;
					case @"headery":
						// Header and footer distances and the default tab width are buffered in
						// m_secFormat with the other section values.
						m_secFormat.HeaderDistance = ExtractTwipsValue(tokenValue);
					  break;
					case @"footery":
						m_secFormat.FooterDistance = ExtractTwipsValue(tokenValue);
					  break;
					case @"deftab":
						m_secFormat.DefaultTabWidth = ExtractTwipsValue(tokenValue);
					  break;
					case @"lquote":
						char leftSingleQuot = '‘';
                        // Single quotes and dashes join the previous run when the last token was
                        // text, so a word like don’t stays in one run. Otherwise they start a new
                        // run with the current format.
                        if (m_prevTokenType == RtfTokenType.Text && tr != null)
                        {
                            tr.Text += leftSingleQuot.ToString();
                        }
                        else
                        {
                            tr = CurrentPara.AppendText(leftSingleQuot.ToString());
                            CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
                        }
					  break;
					case @"rquote":
						char rightSingleQuot = '’';
                        if (m_prevTokenType == RtfTokenType.Text && tr != null)
                        {
                            tr.Text += rightSingleQuot.ToString();
                        }
                        else
                        {
                            tr = CurrentPara.AppendText(rightSingleQuot.ToString());
                            CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
                        }
					  break;
					case @"rdblquote":
					case @"ldblquote":
						// Both double quote keywords produce a straight quote character and always
						// start a new run.
						tr = CurrentPara.AppendText("\"");
						CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
					  break;
					case @"endash":
						char enDash = '–';
                        if (m_prevTokenType == RtfTokenType.Text && tr != null)
                        {
                            tr.Text += enDash.ToString();
                        }
                        else
                        {
                            tr = CurrentPara.AppendText(enDash.ToString());
                            CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
                        }
					  break;
					case @"emdash":
						char emDash = '—';
                        if (m_prevTokenType == RtfTokenType.Text && tr != null)
                        {
                            tr.Text += emDash.ToString();
                        }
                        else
                        {
                            tr = CurrentPara.AppendText(emDash.ToString());
                            CopyTextFormatToCharFormat(tr.CharacterFormat, m_currTextFormat);
                        }
					  break;
					case @"cb":
					case @"chcbpat":
						// Character background and pattern colors look up the index in the color
						// table. An unknown index leaves the color unchanged, though
						// CurrColorTable is reset to an empty RtfColor.
						int cbColorIndex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						foreach (KeyValuePair<int, RtfColor> color in m_colorTable)
						{
							if (color.Key == cbColorIndex)
							{
								CurrColorTable = color.Value;
								m_currTextFormat.BackColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}
						if (tokenValue2 == null) 
							return;
						m_token = tokenValue2;
						ParseDocumentElement(tokenValue2);
					  break;
					case @"chcfpat":
						// The character pattern foreground uses the same lookup, writing ForeColor
						// instead.
						int colorindex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						foreach (KeyValuePair<int, RtfColor> color in m_colorTable)
						{
							if (color.Key == colorindex)
							{
								CurrColorTable = color.Value;
								m_currTextFormat.ForeColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}
						if (tokenValue2 == null) 
							return;
						m_token = tokenValue2;
						ParseDocumentElement(tokenValue2);
					  break;
					case @"cbpat":
						// Paragraph shading colors go to m_currParagraphFormat. Unlike the
						// character cases, they never parse trailing text.
						int paraBackIndex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						foreach (KeyValuePair<int, RtfColor> color in m_colorTable)
						{
							if (color.Key == paraBackIndex)
							{
								CurrColorTable = color.Value;
								this.m_currParagraphFormat.BackColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}  
					  break;
					case @"cfpat":
						int paraColorIndex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						foreach (KeyValuePair<int, RtfColor> color in m_colorTable)
						{
							if (color.Key == paraColorIndex)
							{
								CurrColorTable = color.Value;
								this.m_currParagraphFormat.ForeColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}
					  break;
					case @"highlight":
						int hColorIndex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						// highlight uses a direct key lookup. A missing index clears the highlight
						// to Color.Empty, and an entry equal to Color.Green is stored as DarkGreen
						// instead.
						if (m_colorTable.ContainsKey(hColorIndex) )
						{
							CurrColorTable = m_colorTable[hColorIndex];
							m_currTextFormat.HighlightColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							if (m_currTextFormat.HighlightColor.ToArgb() == Color.Green.ToArgb())
								m_currTextFormat.HighlightColor = Color.DarkGreen;
						}
						else
							m_currTextFormat.HighlightColor = Color.Empty;
					  break;
					case @"nonshppict":
						// nonshppict leaves shape mode. If a picture group is already open it only
						// clears the shape flags; otherwise it opens a plain picture group with a
						// fresh picture format.
						m_bIsShapePicture = false;
						m_bIsShape = false;
						if (m_bIsPicture)
							return;
						this.m_pictureStack.Push("{");
						m_bIsPicture = true;
						m_bIsShapePictureAdded = false;
						m_currPicture = null;
						m_picFormat = new PictureFormat();
					  break;
					case @"shppict":
						// shppict always starts a new ShapeFormat, but opens a picture group only
						// when none is open.
						m_bIsShapePicture = true;
						m_currShapeFormat = new ShapeFormat();
						if (m_bIsPicture)
							return;
						this.m_pictureStack.Push("{");
						m_bIsPicture = true;
						m_bIsShapePictureAdded = false;						
						m_currPicture = null;						
						m_picFormat = new PictureFormat();
					  break;
					case @"shp":
						// shp always opens a new group on m_pictureStack, even inside an open
						// picture, and resets both picture and shape state.
						this.m_pictureStack.Push("{");
						m_bIsShape = true;
						m_bIsShapePictureAdded = false;
						m_bIsShapePicture = true;
						m_currShapeFormat = new ShapeFormat();
						m_currPicture = null;
						m_bIsPicture = true;
						m_picFormat = new PictureFormat();
					  break;
					case @"pict":
						// pict inside an already open picture or shape group is ignored, so the
						// shape format set up by shppict or shp is kept.
						if (m_bIsPicture)
							return;
						m_bIsShapePicture = true;
						m_currShapeFormat = new ShapeFormat();
						m_currPicture = null;
						this.m_pictureStack.Push("{");
						m_bIsPicture = true;
						m_picFormat = new PictureFormat();
					  break;
					case @"object":
						// Object groups are tracked by their own brace stack, separate from
						// pictures.
						m_bIsObject = true;
						m_objectStack.Push("{");
					  break;
					case @"bkmkstart":
						// Bookmark keywords only raise flags here; nothing is added to the
						// paragraph.
						m_bIsBookmarkStart = true;
                        break;
					case @"bkmkend":
						m_bIsBookmarkEnd = true;
					  break;
					case @"pntext":
					case @"listtext":
						// pntext and listtext both open list text through ParseListTextStart.
						// Several cases above check m_bIsListText to keep formatting from leaking
						// out of it.
						ParseListTextStart();
					  break;
					case @"ls":
                        // ls applies list formatting to the current paragraph except inside a
                        // destination, and m_bIsList is set only outside tables. Continuous
                        // numbering is cancelled in every case.
                        if (!this.IsDestinationControlWord)
                        {
                            ApplyListFormatting(token, tokenKey, tokenValue, this.CurrentPara.ListFormat);
                            if (m_currentTableType == RtfTableType.None)
                                m_bIsList = true;
                        }
						m_bIsContinousList = false;
					  break;
					case @"ltrpar":
						m_currParagraphFormat.Bidi = false;
					  break;
					case @"rtlpar":
						m_currParagraphFormat.Bidi = true;
					  break;
					case @"lin":
                        // In a Bidi paragraph, lin writes the same property as ri and rin the same
                        // as li. In a left-to-right paragraph they match li and ri. rtlpar or
                        // ltrpar has to come first to take effect.
                        if (m_currParagraphFormat.Bidi)
                        {
                            m_currParagraphFormat.SetPropertyValue(3, ExtractTwipsValue(tokenValue));
                        }
                        else
                        {
                            m_currParagraphFormat.SetPropertyValue(2, ExtractTwipsValue(tokenValue));
                        }
					  break;
					case @"rin":
						if (m_currParagraphFormat.Bidi)
                        {
                            m_currParagraphFormat.SetPropertyValue(2, ExtractTwipsValue(tokenValue));
                        }
                        else
                        {
                            m_currParagraphFormat.SetPropertyValue(3, ExtractTwipsValue(tokenValue));
                        }
					  break;
					case @"ilvl":
                        // ilvl is skipped inside destinations, and levels 9 to 12 are ignored.
                        // Other values set the paragraph's list level number directly.
                        if (IsDestinationControlWord)
							return;
                        //Converting word 7 list to word 6 list.
						if (Convert.ToInt32(tokenValue) >= 9 && Convert.ToInt32(tokenValue) <= 12)
							return;
						CurrentPara.ListFormat.ListLevelNumber = Convert.ToInt32(tokenValue);
					  break;
					case @"pn":
						// Each pn advances m_pnLevelNumber, and reaching 9 wraps it to 0. From 8,
						// pn gives 9 and resets to 0, so the counter runs 1 to 8 and then 0.
						m_pnLevelNumber = m_pnLevelNumber + 1;
                        //Converting word 7 list to word 6 list.
                        if (m_pnLevelNumber < 9)
                            return;
                        m_pnLevelNumber = 0;
					  break;
					case @"pnlvlblt":
                        // pnlvlblt applies the default bullet style at the level counted by pn and
                        // cancels continuous numbering.
                        if (m_currentTableType == RtfTableType.None)
							m_bIsList = true;
						CurrentPara.ListFormat.ApplyDefBulletStyle();   
						CurrentPara.ListFormat.ListLevelNumber = m_pnLevelNumber;
						m_bIsContinousList = false;
					  break;
					case @"pnf":
						// pnf compares the whole token, value included, with the font table keys
						// and sets the font name of the current list level.
						foreach (KeyValuePair<string, RtfFont> font in m_fontTable)
						{
							if (font.Key == token)
							{
								CurrRtfFont = font.Value;
								CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.FontName = CurrRtfFont.FontName;
							}
						}
					  break;
                    case @"pnlvlbody":
                        if (this.m_currentTableType == RtfTableType.None)
                            this.m_bIsList = true;
                        // A new default numbered style is applied, with an empty suffix and left
                        // alignment, unless the list is continuous and has no previous list. In
                        // that case numbering continues instead. Both paths clear the continuous
                        // flag.
                        if (m_bIsPreviousList && m_bIsContinousList || !m_bIsContinousList)
                        {
                            CurrentPara.ListFormat.ApplyDefNumberedStyle();
                            CurrentPara.ListFormat.ListLevelNumber = m_pnLevelNumber;
                            CurrentPara.ListFormat.CurrentListLevel.NumberSufix = string.Empty;
                            CurrentPara.ListFormat.CurrentListLevel.NumberAlignment = ListNumberAlignment.Left;
                            this.m_bIsContinousList = false;
                        }
                        else if (m_bIsContinousList)
                        {
                            CurrentPara.ListFormat.ContinueListNumbering();
                            this.m_bIsContinousList = false;
                        }
                        break;
					case @"pnlvl":
						// The pn formatting keywords all do nothing for a paragraph without a list
						// format or current level.
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.ListLevelNumber = Convert.ToInt32(tokenValue);
					  break;
					case @"pnstart":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.StartAt = Convert.ToInt32(tokenValue);
					  break;
                    case @"pndec":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.Arabic;
					  break;
					case @"pnlcrm":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.LowRoman;
					  break;
					case @"pnucrm":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.UpRoman;
					  break;
					case @"pnucltr":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.UpLetter;
					  break;
					case @"pnlcltr":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.LowLetter;
					  break;
					case @"pnord":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.Ordinal;
					  break;
					case @"pnordt":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.PatternType = ListPatternType.OrdinalText;
					  break;
					case @"pntxta.":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.NumberSufix = ".";
					  break;
					case @"pnindent":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
                        {
							// pnindent sets both the level's indent property and its text position
							// to the same converted value.
							CurrentPara.ListFormat.CurrentListLevel.ParagraphFormat.SetPropertyValue(2, ExtractTwipsValue(tokenValue));
                            CurrentPara.ListFormat.CurrentListLevel.TextPosition = ExtractTwipsValue(tokenValue);
                        }
					  break;
					case @"pnsp":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.TabSpaceAfter = ExtractTwipsValue(tokenValue);
					  break;
					case @"pnb*":
					case @"pnb":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.Bold = true;
					  break;
					case @"pni*":
					case @"pni":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.Italic = true;
					  break;
					case @"pncaps*":
					case @"pncaps":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.AllCaps = true;
					  break;
					case @"pnul*":
					case @"pnul":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Single;
					  break;
					case @"pnuld*":
					case @"pnuld":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Dotted;
					  break;
					case @"pnuldash*":
					case @"pnuldash":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Dash;
					  break;
					case @"pnulwave*":
					case @"pnulwave":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Wavy;
					  break;
					case @"pnuldb*":
					case @"pnuldb":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Double;
					  break;
					case @"pnulth*":
					case @"pnulth":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.Thick;
					  break;
					case @"pnulnone*":
					case @"pnulnone":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.UnderlineStyle = UnderlineStyle.None;
					  break;
					case @"pnfs":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.CharacterFormat.SetPropertyValue(3, Convert.ToInt32(tokenValue) / 2f);
					  break;
					case @"pnqc":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.NumberAlignment = ListNumberAlignment.Center;
					  break;
					case @"pnql":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.NumberAlignment = ListNumberAlignment.Left;
					  break;
					case @"pnqr":
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
							CurrentPara.ListFormat.CurrentListLevel.NumberAlignment = ListNumberAlignment.Right;
					  break;
					case @"pnlvlcont":
						// pnlvlcont continues numbering and hides the level text.
						// m_bIsContinousList is set only when a list came before, and pnlvlbody
						// reads that flag.
						if (CurrentPara.ListFormat != null && CurrentPara.ListFormat.CurrentListLevel != null)
						{
							CurrentPara.ListFormat.ContinueListNumbering();
							CurrentPara.ListFormat.CurrentListLevel.NoLevelText = true;
						}
						if (m_bIsPreviousList)
							m_bIsContinousList = true;
					  break;
					case @"brsp":
						float brSpace = ExtractTwipsValue( tokenValue);

                        // brsp applies to every paragraph border side currently flagged, and is
                        // ignored while m_bIsRow is set.
                        if (!m_bIsRow)
                        {
                            if (m_bIsBorderBottom)
                                m_currParagraphFormat.Borders.Bottom.Space = brSpace; 
                            if (m_bIsBorderLeft)
                                m_currParagraphFormat.Borders.Left.Space = brSpace; 
                            if (m_bIsBorderTop)
                                m_currParagraphFormat.Borders.Top.Space = brSpace; 
                            if (m_bIsBorderRight)
                                m_currParagraphFormat.Borders.Right.Space = brSpace;
                        }
					  break;
					case @"background":
						// The background group is tracked with its own brace stack and flag.
						m_bIsBackgroundCollection = true;
						m_backgroundCollectionStack.Push("{");
					  break;
					case @"trowd":
						// trowd starts a row definition through ParseRowStart; the row keywords
						// that follow edit CurrRowFormat.
						ParseRowStart();
					  break;
					case @"trql":
						CurrRowFormat.HorizontalAlignment = RowAlignment.Left;
					  break;
					case @"trqr":
						CurrRowFormat.HorizontalAlignment = RowAlignment.Right;
					  break;
					case @"trqc":
						CurrRowFormat.HorizontalAlignment = RowAlignment.Center;
					  break;
					case @"ltrrow":
						// ltrrow only sets m_bIsRow.
						m_bIsRow = true;
					  break;
					case @"row":
					case @"nestrow":
						// row and nestrow both end the row through ParseRowEnd.
						ParseRowEnd();
					  break;
					case @"cellx":
					case @"cellx-":
						// cellx and its negative form share ParseCellBoundary, which receives the
						// full token.
						ParseCellBoundary(token, tokenKey, tokenValue);
					  break;
					case @"cell":
					case @"nestcell":
						// A cell end follows sect on a smaller scale. Pending field text is
						// flushed; the paragraph is reset, formatted, checked for table state and
						// added; the cell receives the current character format; and a new
						// paragraph is started for the next cell.
						if (IsFieldGroup && m_currentFieldGroupData != string.Empty)
                        {
							ParseFieldGroupData(m_currentFieldGroupData);
							m_currentFieldGroupData = string.Empty;
						}
						ResetParagraphFormat(m_currParagraphFormat);
						ResetCharacterFormat(this.CurrentPara.BreakCharacterFormat);
                        CopyParagraphFormatting(m_currParagraphFormat, CurrentPara.ParagraphFormat);
                        ProcessTableInfo();
                        AddNewParagraph(this.CurrentPara);
                        if (this.CurrCell != null)
                        {
                            CopyTextFormatToCharFormat(this.CurrCell.CharacterFormat, m_currTextFormat);
                        }
						m_bCellFinished = true;
						m_currParagraph = new WParagraph(m_document);
					  break;
					case @"intbl":
                        // intbl marks the paragraph as being in a table at level 1; a following
                        // itap replaces that level.
                        m_bInTable = true;
                        m_bIsRow = true;
                        m_currentLevel = 1;
					  break;
					case @"itap":
						m_currentLevel = Convert.ToInt32(tokenValue);
					  break;
					case @"lastrow":
						m_bIsLastRow = true;
					  break;
					case @"tdfrmtxtLeft":
						// The four tdfrmtxt keywords set the floating table's distance from
						// surrounding text, each on one side.
						this.CurrRowFormat.Positioning.DistanceFromLeft = ExtractTwipsValue(tokenValue);
					  break;
					case @"tdfrmtxtRight":
						this.CurrRowFormat.Positioning.DistanceFromRight = ExtractTwipsValue(tokenValue);
					  break;
					case @"tdfrmtxtTop":
						this.CurrRowFormat.Positioning.DistanceFromTop = ExtractTwipsValue(tokenValue);
					  break;
					case @"tdfrmtxtBottom":
						this.CurrRowFormat.Positioning.DistanceFromBottom = ExtractTwipsValue(tokenValue);
					  break;
					case @"tphcol":
						this.CurrRowFormat.Positioning.HorizRelationTo = HorizontalRelation.Column;
					  break;
					case @"tphmrg":
						this.CurrRowFormat.Positioning.HorizRelationTo = HorizontalRelation.Margin;
					  break;
					case @"tphpg":
						this.CurrRowFormat.Positioning.HorizRelationTo = HorizontalRelation.Page;
					  break;
					case @"tposx":
						// tposx and tposy store measured positions, while the tposx and tposy
						// letter forms pick a named alignment in separate properties.
						this.CurrRowFormat.Positioning.HorizPosition = ExtractTwipsValue(tokenValue);
					  break;
					case @"tposxc":
						this.CurrRowFormat.Positioning.HorizPositionAbs = HorizontalPosition.Center;
					  break;
					case @"tposxi":
						this.CurrRowFormat.Positioning.HorizPositionAbs = HorizontalPosition.Inside;
					  break;
					case @"tposxl":
						this.CurrRowFormat.Positioning.HorizPositionAbs = HorizontalPosition.Left;
					  break;
					case @"tposxo":
						this.CurrRowFormat.Positioning.HorizPositionAbs = HorizontalPosition.Outside;
					  break;
					case @"tposxr":
						this.CurrRowFormat.Positioning.HorizPositionAbs = HorizontalPosition.Right;
					  break;
					case @"tposy":
						this.CurrRowFormat.Positioning.VertPosition = ExtractTwipsValue(tokenValue);
					  break;
					case @"tposyb":
						this.CurrRowFormat.Positioning.VertPositionAbs = VerticalPosition.Bottom;
					  break;
					case @"tposyc":
						this.CurrRowFormat.Positioning.VertPositionAbs = VerticalPosition.Center;
					  break;
					case @"tposyin":
						this.CurrRowFormat.Positioning.VertPositionAbs = VerticalPosition.Inside;
					  break;
					case @"tposyout":
						this.CurrRowFormat.Positioning.VertPositionAbs = VerticalPosition.Outside;
					  break;
					case @"tposyt":
						this.CurrRowFormat.Positioning.VertPositionAbs = VerticalPosition.Top;
					  break;
					case @"tpvmrg":
						this.CurrRowFormat.Positioning.VertRelationTo = VerticalRelation.Margin;
					  break;
					case @"tpvpara":
						this.CurrRowFormat.Positioning.VertRelationTo = VerticalRelation.Paragraph;
					  break;
					case @"tpvpg":
						this.CurrRowFormat.Positioning.VertRelationTo = VerticalRelation.Page;
					  break;
					case @"taprtl":
						// taprtl, trhdr and trkeep set row flags; trkeep turns off breaking the
						// row across pages.
						CurrRowFormat.Bidi = true;
					  break;
					case @"trhdr":
						CurrRowFormat.IsHeaderRow = true;
					  break;
					case @"trkeep":
						CurrRowFormat.IsBreakAcrossPages = false;
					  break;
					case @"trrh":
                        float positiveHeight = ExtractTwipsValue( tokenValue);
						this.CurrRowFormat.Height = positiveHeight;
					  break;
					case @"trrh-":
						float negativeHeight = ExtractTwipsValue( tokenValue);
						// trrh- stores a negative height, while trrh stores a positive one.
						CurrRowFormat.Height = -negativeHeight;
					  break;
					case @"trpaddb":
						float padBottom = ExtractTwipsValue(tokenValue);
						CurrRowFormat.Paddings.Bottom = padBottom;
					  break;
					case @"trpaddl":
						float padLeft = ExtractTwipsValue(tokenValue);
						CurrRowFormat.Paddings.Left = padLeft;
					  break;
					case @"trpaddr":
						float padRight = ExtractTwipsValue(tokenValue);
						CurrRowFormat.Paddings.Right = padRight;
					  break;
					case @"trpaddt":
						float padTop = ExtractTwipsValue(tokenValue);
						CurrRowFormat.Paddings.Top = padTop;
					  break;
					case @"trpaddfb":
						// The trpaddf keywords act only with value 0, which forces that side's
						// padding to 0. Any other unit keeps the trpadd value.
						if (Convert.ToInt32(tokenValue) != 0)
							return;
						CurrRowFormat.Paddings.Bottom = 0;
					  break;
					case @"trpaddft":
						if (Convert.ToInt32(tokenValue) != 0)
							return;
						CurrRowFormat.Paddings.Top = 0;
					  break;
					case @"trpaddfr":
						if (Convert.ToInt32(tokenValue) != 0)
							return;
						CurrRowFormat.Paddings.Right = 0;
					  break;
					case @"trpaddfl":
						if (Convert.ToInt32(tokenValue) != 0)
							return;
						CurrRowFormat.Paddings.Left = 0;
					  break;
					case @"trspdb":
						float cellspaceBottom = ExtractTwipsValue(tokenValue);
						// trspd values wait in fields until a trspdf keyword with unit 3 copies
						// one of them into CellSpacing. So trspdl must come before trspdfl. There
						// is a single CellSpacing, so the last accepted side wins.
						m_bottomcellspace = cellspaceBottom;
					  break;
					case @"trspdl":
						float cellspaceLeft = ExtractTwipsValue(tokenValue);
						m_leftcellspace = cellspaceLeft;
					  break;
					case @"trspdr":
						float cellspaceRight = ExtractTwipsValue(tokenValue);
						m_rightcellspace = cellspaceRight;
					  break;
					case @"trspdt":
						float cellspaceTop = ExtractTwipsValue(tokenValue);
						m_topcellspace = cellspaceTop;
					  break;
					case @"trspdfb":
						if (Convert.ToInt32(tokenValue) != 3)
							return;
						CurrRowFormat.CellSpacing = this.m_bottomcellspace;
					  break;
					case @"trspdft":
						if (Convert.ToInt32(tokenValue) != 3)
							return;
						CurrRowFormat.CellSpacing = this.m_topcellspace;
					  break;
					case @"trspdfl":
						if (Convert.ToInt32(tokenValue) != 3)
							return;
						CurrRowFormat.CellSpacing = this.m_leftcellspace;
					  break;
					case @"trspdfr":
						if (Convert.ToInt32(tokenValue) != 3)
							return;
						CurrRowFormat.CellSpacing = this.m_rightcellspace;
					  break;
					case @"trgaph":
						float rgaph = ExtractTwipsValue(tokenValue);
						// trgaph sets left and right padding to the same value and raises
						// m_bIsWord97StylePadding, which the next trleft consumes.
						CurrRowFormat.Paddings.Left = CurrRowFormat.Paddings.Right = rgaph;
						m_bIsWord97StylePadding = true;
					  break;
					case @"trleft":
						// m_currenttrleft keeps the raw number. Only right after trgaph is
						// LeftIndent set, to the left padding plus trleft: padding 5.4 with a
						// trleft converting to -5.4 gives 0. The flag is cleared either way.
						m_currenttrleft =  Convert.ToInt32(tokenValue);
						if (m_bIsWord97StylePadding)
						{
							float leftIndent = ExtractTwipsValue(tokenValue);
							CurrRowFormat.LeftIndent = CurrRowFormat.Paddings.Left + leftIndent;
							// m_currRowLeftIndent holds LeftIndent times 20, truncated toward
							// zero: 7.25 gives 145.
							m_currRowLeftIndent = (int)(CurrRowFormat.LeftIndent * 20d); 
						}
						m_bIsWord97StylePadding = false;
					  break;
					case @"trleft-":
						m_currenttrleft = -Convert.ToInt32(tokenValue);
						if (m_bIsWord97StylePadding)
						{
							float leftIndent = -ExtractTwipsValue(tokenValue);
							CurrRowFormat.LeftIndent = CurrRowFormat.Paddings.Left + leftIndent;
							m_currRowLeftIndent = (int)(CurrRowFormat.LeftIndent * 20d); 
						}
						m_bIsWord97StylePadding = false;
					  break;
					case @"tblind":
						 float leftind = ExtractTwipsValue(tokenValue);
						// tblind keeps the raw number in m_currRowLeftIndent and the converted
						// value in LeftIndent; the dash form negates both.
						m_currRowLeftIndent = Convert.ToInt32(tokenValue);
						CurrRowFormat.LeftIndent  = leftind;
					  break;
					case @"tblind-":
						float neleftind = ExtractTwipsValue(tokenValue);
                        m_currRowLeftIndent = -Convert.ToInt32(tokenValue);
						CurrRowFormat.LeftIndent = -neleftind;
					  break;
					case @"trautofit":
						// Only the exact text 1 enables autofit; any other value leaves
						// IsAutoResized as it was.
						if (tokenValue != @"1")
							return;
						CurrRowFormat.IsAutoResized = true;
					  break;
					case @"trftsWidth":
						// The width type number is cast to FtsWidth without checks, and an Auto
						// type zeroes the width.
						CurrRowFormat.PreferredWidth.WidthType = (FtsWidth)Convert.ToInt32(tokenValue);
						if (CurrRowFormat.PreferredWidth.WidthType != FtsWidth.Auto)
							return;
						CurrRowFormat.PreferredWidth.Width = 0;
					  break;
					case @"trwWidth":
						// trwWidth is read by the type set earlier by trftsWidth. Percentage
						// divides by 50 (5000 gives 100), point divides by 20 (1440 gives 72), and
						// other types ignore it. The grid before and after widths follow the same
						// rule.
						if (CurrRowFormat.PreferredWidth.WidthType == FtsWidth.Percentage)
						{
							CurrRowFormat.PreferredWidth.Width = GetIntValue(tokenValue) / 50F;
							return;
						}
						if (CurrRowFormat.PreferredWidth.WidthType != FtsWidth.Point)
							return;
						CurrRowFormat.PreferredWidth.Width = GetIntValue(tokenValue) / 20F;
					  break;
                    case @"trftsWidthB":
                        CurrRowFormat.GridBeforeWidth.WidthType = (FtsWidth)Convert.ToInt32(tokenValue);
                        break;
                    case @"trwWidthB":
                        if (CurrRowFormat.GridBeforeWidth.WidthType == FtsWidth.Percentage)
                        {
                            CurrRowFormat.GridBeforeWidth.Width = GetIntValue(tokenValue) / 50F;
                            return;
                        }
                        if (CurrRowFormat.GridBeforeWidth.WidthType != FtsWidth.Point)
                            return;
                        CurrRowFormat.GridBeforeWidth.Width = GetIntValue(tokenValue) / 20F;
                        break;
                    case @"trftsWidthA":
                        CurrRowFormat.GridAfterWidth.WidthType = (FtsWidth)Convert.ToInt32(tokenValue);
                        break;
                    case @"trwWidthA":
                        if (CurrRowFormat.GridAfterWidth.WidthType == FtsWidth.Percentage)
                        {
                            CurrRowFormat.GridAfterWidth.Width = GetIntValue(tokenValue) / 50F;
                            return;
                        }
                        if (CurrRowFormat.GridAfterWidth.WidthType != FtsWidth.Point)
                            return;
                        CurrRowFormat.GridAfterWidth.Width = GetIntValue(tokenValue) / 20F;
                        break;
					case @"clFitText":
						CurrCellFormat.FitText = true;
					  break;
					case @"clNoWrap":
						CurrCellFormat.TextWrap = false;
					  break;
					case @"clpadt":
						CurrCellFormat.Paddings.Left = ExtractTwipsValue(tokenValue);
					  break;
					case @"clpadl":
						this.CurrCellFormat.Paddings.Top = ExtractTwipsValue(tokenValue);
					  break;
					case @"clpadb":
						this.CurrCellFormat.Paddings.Bottom = ExtractTwipsValue(tokenValue);
					  break;
					case @"clpadr":
						this.CurrCellFormat.Paddings.Right = ExtractTwipsValue(tokenValue);
					  break;
					// The cell padding unit keywords are accepted without effect.
					case @"clpadfl":
					case @"clpadft":
					case @"clpadfb":
					case @"clpadfr":
					  break;
					case @"clhidemark":
						this.CurrCellFormat.HideMark = true;
					  break;
					case @"clwWidth":
						// clwWidth takes effect only when the previous token's value was 3, and is
						// then stored as a point width. Otherwise the cell keeps its preferred
						// width.
						if (Convert.ToInt32(m_previousTokenValue) != 3)
							return;
						this.CurrCellFormat.PreferredWidth.Width = ExtractTwipsValue(tokenValue);
						this.CurrCellFormat.PreferredWidth.WidthType = FtsWidth.Point;
					  break;
					case @"clvertalt":
						this.CurrCellFormat.VerticalAlignment = VerticalAlignment.Top;
					  break;
					case @"clvertalc":
						this.CurrCellFormat.VerticalAlignment = VerticalAlignment.Middle;
					  break;
					case @"clvertalb":
						this.CurrCellFormat.VerticalAlignment = VerticalAlignment.Bottom;
					  break;
					case @"cltxlrtb":
						this.CurrCellFormat.TextDirection = TextDirection.Horizontal;
					  break;
					case @"cltxtbrl":
						this.CurrCellFormat.TextDirection = TextDirection.VerticalTopToBottom;
					  break;
					case @"cltxbtlr":
						this.CurrCellFormat.TextDirection = TextDirection.VerticalBottomToTop;
					  break;
					case @"cltxlrtbv":
						this.CurrCellFormat.TextDirection = TextDirection.HorizontalFarEast;
					  break;
					case @"cltxtbrlv":
						this.CurrCellFormat.TextDirection = TextDirection.VerticalFarEast;
					  break;
					case @"clbrdrt":
						// Each cell or row border side keyword raises its own flag and lowers all
						// seven others, so the border properties that follow apply to that one
						// side.
						m_bIsBorderTop = true;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
					  break;
					case @"clbrdrr":
						m_bIsBorderRight = true;
						m_bIsBorderTop = false;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
					  break;
					case @"clbrdrl":
						m_bIsBorderLeft = true;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
						m_bIsBorderBottom = false;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
					  break;
					case @"clbrdrb":
						m_bIsBorderBottom = true;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
					  break;
					case @"trbrdrt":
						m_bIsRowBorderTop = true;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
					  break;
					case @"trbrdrr":
						m_bIsRowBorderRight = true;
						m_bIsRowBorderTop = false;
						m_bIsRowBorderBottom = false;
						m_bIsRowBorderLeft = false;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
					  break;
					case @"trbrdrl":
						m_bIsRowBorderLeft = true;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
						m_bIsRowBorderBottom = false;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
					  break;
					case @"trbrdrb":
						m_bIsRowBorderBottom = true;
						m_bIsRowBorderLeft = false;
						m_bIsRowBorderRight = false;
						m_bIsRowBorderTop = false;
						m_bIsBorderBottom = false;
						m_bIsBorderLeft = false;
						m_bIsBorderRight = false;
						m_bIsBorderTop = false;
					  break;
					case @"trbrdrh":
						// trbrdrh and trbrdrv clear each other and leave the eight side flags
						// alone.
						m_bIsHorizontalBorder = true;
						m_bIsVerticalBorder = false;
					  break;
					case @"trbrdrv":
						m_bIsVerticalBorder = true;
						m_bIsHorizontalBorder = false;
					  break;
					case @"clcbpat":
					case @"clcbpatraw":
						// Cell shading colors use the same index lookup as the paragraph ones, and
						// the raw forms act like the plain ones. An unknown index leaves the cell
						// color unchanged.
						int cellBackIndex = Convert.ToInt32(tokenValue);
						CurrColorTable = new RtfColor();
						foreach (KeyValuePair <int, RtfColor> localColor in m_colorTable)
						{
							if (localColor.Key == cellBackIndex)
							{
								CurrColorTable = localColor.Value;
								this.CurrCellFormat.BackColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}
					  break;
					case @"clcfpat":
					case @"clcfpatraw":
						int cellColorIndex = Convert.ToInt32(tokenValue);
						foreach (KeyValuePair<int, RtfColor> localColor in m_colorTable)
						{
							if (localColor.Key == cellColorIndex)
							{
								CurrColorTable = localColor.Value;
								this.CurrCellFormat.ForeColor = Color.FromArgb(CurrColorTable.RedN, CurrColorTable.GreenN, CurrColorTable.BlueN);
							}
						}
					  break;
					case @"clshdngraw":
					case @"clshdng":
						// Cell shading numbers go through GetTextureStyle, the same helper the
						// paragraph shading keyword uses.
						this.CurrCellFormat.TextureStyle = GetTextureStyle(Convert.ToInt32(tokenValue));
					  break;
					case @"clbghoriz":
					case @"rawclbghoriz":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureHorizontal;
					  break;
					case @"clbgvert":
					case @"rawclbgvert":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureVertical;
					  break;
					case @"clbgfdiag":
					case @"rawclbgfdiag":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDiagonalDown;
					  break;
					case @"clbgbdiag":
					case @"rawclbgbdiag":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDiagonalUp;
					  break;
					case @"clbgcross":
					case @"rawclbgcross":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureCross;
					  break;
					case @"clbgdcross":
					case @"rawclbgdcross":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDiagonalCross;
					  break;
					case @"clbgdkhor":
					case @"rawclbgdkhor":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkHorizontal;
					  break;
					case @"clbgdkvert":
					case @"rawclbgdkvert":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkVertical;
					  break;
					case @"clbgdkfdiag":
					case @"rawclbgdkfdiag":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkDiagonalDown;
					  break;
					case @"clbgdkbdiag":
					case @"rawclbgdkbdiag":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkDiagonalUp;
					  break;
					case @"clbgdkcross":
					case @"rawclbgdkcross":
						 this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkCross;
					  break;
					case @"clbgdkdcross":
					case @"rawclbgdkdcross":
						this.CurrCellFormat.TextureStyle = TextureStyle.TextureDarkDiagonalCross;
					  break;
					case @"clvmgf":
						// clvmgf starts a vertical merge and clvmrg continues one, both on the
						// current cell format.
						this.CurrCellFormat.VerticalMerge = CellMerge.Start;
					  break;
					case @"clvmrg":
						this.CurrCellFormat.VerticalMerge = CellMerge.Continue;
					  break;
					case @"field":
						// The outermost field starts fresh group data and fresh group stacks,
						// while a nested field keeps them.
						if (!this.IsFieldGroup)
						{
							m_currentFieldGroupData = string.Empty;
							m_fieldInstructionGroupStack = new Stack<int>();
                            m_fieldResultGroupStack = new Stack<int>();
							m_fieldGroupStack = new Stack<int>();
						}
							
						// The counter on top of m_fieldGroupStack is lowered by one, then a new
						// counter of 1 is pushed for this field: a top of 1 becomes 0, followed by
						// a new 1. fldinst and fldrslt do the same on their own stacks.
						if (m_fieldGroupStack.Count > 0)
							m_fieldGroupStack.Push(m_fieldGroupStack.Pop() - 1);
						m_fieldGroupStack.Push(1);
					  break;
					case @"fldinst":
							if (m_fieldInstructionGroupStack.Count > 0)
							   m_fieldInstructionGroupStack.Push(m_fieldInstructionGroupStack.Pop() - 1);
							m_fieldInstructionGroupStack.Push(1);
                        // The group type stack records that the next group holds field
                        // instructions; fldrslt pushes FieldResult the same way.
                        m_fieldGroupTypeStack.Push(FieldGroupType.FieldInstruction);
					  break;
					case @"fldrslt":
						// Entering a field result inserts a separator mark into the current
						// paragraph and records it on the innermost open field. No separator is
						// added when no field is open or that field is a shape field.
						if (m_fieldCollectionStack.Count > 0 && m_fieldCollectionStack.Peek().FieldType != FieldType.FieldShape)
                        {
                            WFieldMark seperator = new WFieldMark(m_document);
                            seperator.Type = FieldMarkType.FieldSeparator;
                            this.CurrentPara.ChildEntities.Add(seperator);
                            m_fieldCollectionStack.Peek().FieldSeparator = seperator;
                        }
						if (m_fieldResultGroupStack.Count > 0)
							m_fieldResultGroupStack.Push(m_fieldResultGroupStack.Pop() - 1);
						m_fieldResultGroupStack.Push(1);
                        m_fieldGroupTypeStack.Push(FieldGroupType.FieldResult);
					  break;
                    case @"v":
						// v and spv follow the toggle pattern; 0 clears hidden text or special
						// vanish.
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
                        {
                            m_currTextFormat.IsHiddenText = false;
                            return;
                        }
                        m_currTextFormat.IsHiddenText = true;
					  break;
                    case @"spv":
						if (tokenValue != null && Convert.ToInt32(tokenValue) == 0)
                        {
                            m_currTextFormat.SpecVanish = false;
                            return;
                        }
                        m_currTextFormat.SpecVanish = true;
					  break;
					case @"fftype":
						// Form field keywords act on m_currentFormField and are skipped when none
						// is open. fftype values outside 0 to 2 leave the type unchanged.
						if (m_currentFormField == null)
							return;
						switch (Convert.ToInt32(tokenValue))
						{
							  case 0:
								m_currentFormField.FormFieldType = FormFieldType.TextInput;
							  break;
							  case 1:
								m_currentFormField.FormFieldType = FormFieldType.CheckBox;
							  break;
							  case 2:
								m_currentFormField.FormFieldType = FormFieldType.DropDown;
							  break;
						}
					  break;
					case @"ffprot":
						if (m_currentFormField == null)
							return;
						// Only ffprot1 disables the field; ffprot0 does not re-enable it.
						if(tokenValue == "1")
						   m_currentFormField.Enabled = false;
					  break;
					case @"ffsize":
						// ffsize with no value or 1 selects an exact checkbox size, and other
						// values select automatic. ffrecalc and ffhaslistbox read their values the
						// same way.
						if (m_currentFormField == null)
							return;
						else if (tokenValue == null || (tokenValue != null && tokenValue =="1"))
							m_currentFormField.CheckboxSizeType = CheckBoxSizeType.Exactly;
						else
                            m_currentFormField.CheckboxSizeType = CheckBoxSizeType.Auto;
					  break;
					case @"ffrecalc":
						if (m_currentFormField == null)
							return;
						else if (tokenValue == null || (tokenValue != null && tokenValue == "1"))
							m_currentFormField.CalculateOnExit = true;
						else
                            m_currentFormField.CalculateOnExit = false;
					  break; 
					case @"ffhaslistbox":
						if (m_currentFormField == null)
							return;
						else if (tokenValue == null || (tokenValue != null && tokenValue == "1"))
						{
						  m_currentFormField.IsListBox = true;
						  m_currentFormField.DropDownItems = new WDropDownCollection(m_document);
						}
						else
							m_currentFormField.IsListBox = false;
					  break;  
					case @"ffmaxlen":
						// ffmaxlen, ffres and ffdefres need a nonempty value and store it as an
						// integer.
						if (m_currentFormField == null || tokenValue == null || tokenValue == string.Empty)
							return;
						m_currentFormField.MaxLength = Convert.ToInt32(tokenValue);
					  break;
					case @"ffhps":
						// ffhps counts half points and applies only to exact-size checkboxes:
						// ffhps20 gives 10 and ffhps21 also 10. Because ffsize sets the size type,
						// it has to come first.
						if (m_currentFormField == null || tokenValue == null || tokenValue == string.Empty || m_currentFormField.CheckboxSizeType != CheckBoxSizeType.Exactly)
							return;
						m_currentFormField.CheckboxSize = Convert.ToInt32(tokenValue)/2;
					  break; 
					case @"ffres":
						if (m_currentFormField == null || tokenValue == null || tokenValue == string.Empty)
							return;
						m_currentFormField.Ffres = Convert.ToInt32(tokenValue);
					  break; 
					case @"ffdefres":
						if (m_currentFormField == null || tokenValue == null || tokenValue == string.Empty)
							return;
						m_currentFormField.Ffdefres = Convert.ToInt32(tokenValue);
					  break;
					case @"title":
						// Info group keywords set the matching built-in property to an empty
						// string; this token carries none of the property text.
						m_document.BuiltinDocumentProperties.Title = "";						
					  break;
					case @"category":
						m_document.BuiltinDocumentProperties.Category = "";
					  break;
					case @"doccomm":
						m_document.BuiltinDocumentProperties.Comments = "";
					  break;
					case @"operator":						
						m_document.BuiltinDocumentProperties.Author = "";
					  break;
					case @"manager":
						 m_document.BuiltinDocumentProperties.Manager = "";
					  break;
					case @"company":
						m_document.BuiltinDocumentProperties.Company = "";
					  break;
					case @"keywords":
						m_document.BuiltinDocumentProperties.Keywords = "";
					  break;
					case @"subject":
						m_document.BuiltinDocumentProperties.Subject = "";
					  break;
					default:
						// Keywords without a case fall to ParseSpecialCharacters with the full
						// token.
						ParseSpecialCharacters(token);
					  break;
				}
			}
		}
	}
}
