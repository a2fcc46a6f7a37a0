/*
 * Kinds of tokens produced when reading HTML, from tags and attributes to text, comments and end
 * of input.
 */
namespace HTMLConverter
{
    enum HtmlTokenType
    {
        OpeningTagStart,
        ClosingTagStart,
        TagEnd,
        EmptyTagEnd,
        EqualSign,
        Name,
        Atom,
        Text,
        Comment,
        EOF,
    };
}
