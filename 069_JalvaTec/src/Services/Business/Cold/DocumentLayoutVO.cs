/*
 * Holds a named, dated layout file as raw bytes, with a description.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

public class DocumentLayoutVO
{
    public string Name { get; set; }

    public DateTime Date { get; set; }

    public byte[] FileBuffer { get; set; }

    public string Description { get; set; }
}
