/*
 * A ColdFieldVO subtype with no members of its own that can be serialized.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class DataFieldVO : ColdFieldVO
{
}
