/*
 * A serializable VisualTemplateVO subtype with no members of its own.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class StringTemplateVO : VisualTemplateVO
{
}
