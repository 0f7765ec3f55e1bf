/*
 * Turns one semicolon-separated TXT record into XML fragments for a subclass command. The subclass
 * receives the raw record in Data and appends elements to a StringBuilder through the AddTag
 * family of helpers. Blank required fields are not thrown; they are added to Engine's error list,
 * tagged with NumberLine, an id and a group reference. Engine and NumberLine must therefore be set
 * before any helper that can report an error runs. Verify splits Data on Separator and hands the
 * pieces to the chain registered for the concrete type. The static IsCpf and IsCnpj check
 * Brazilian taxpayer numbers by their modulo-11 check digits.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
  public abstract class AbstractTransformToXml
  {
    #region Fields

    /// <summary>
    /// Shared with the engine and event classes, which read it through their own Separator
    /// properties, so assigning it changes the split character for every record everywhere.
    /// </summary>
    public static Char Separator = ';';

    /// <summary>
    /// isTribute searches this with Array.BinarySearch, so the codes must stay in ascending order;
    /// an entry inserted out of order can make lookups miss existing codes.
    /// </summary>
    protected string[] tributeRegs =
      {
        "3090", "3100", "3101", "3103", "3105", "3106",
        "3110", "3113", "3116", "3118", "3120", "3121", "3123", "3126", "3127", "3128",
        "3130", "3133", "3136",
        "3140", "3143", "3146",
        "3150", "3153", "3154", "3155", "3156",
        "3160",
        "3180", "3181", "3182",
        "3190", "3195", "3197",
        "3200",
        "3210",
        "3220",
        "3230", "3231",
        "3240",
        "3250",
        "3300", "3310", "3320", "3330", "3331",
        "3400", "3401",
        "3466"
      };

    /// <summary>
    /// Composite format used by the tag helpers: {0} is the element name and {1} the value, so
    /// ("vBC", "10.00") gives &lt;vBC&gt;10.00&lt;/vBC&gt;.
    /// </summary>
    protected readonly string formatedTag = "<{0}>{1}</{0}>";

    /// <summary>
    /// Values of Tag.Optional: a member that may stay blank inside a filled group, and one that
    /// must be filled once any member of its group is.
    /// </summary>
    protected const bool OptionalTag = true;
    protected const bool OptionalMandatoryTag = false;
    /// <summary>
    /// Used both as the length a CPF must have after non-digits are stripped and as the modulus of
    /// the check-digit arithmetic.
    /// </summary>
    private const int Modulo11 = 11;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the data.
    /// </summary>
    /// <value>The data.</value>
    public string Data { get; set; }

    /// <summary>
    /// Gets or sets the engine.
    /// </summary>
    /// <value>The engine.</value>
    public AbstractTransformToXmlEngine Engine { get; set; }

    /// <summary>
    /// Gets or sets the number line.
    /// </summary>
    /// <value>The number line.</value>
    public int NumberLine { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractTransformToXml" /> class.
    /// </summary>
    /// <param name="data">The data.</param>
    public AbstractTransformToXml(string data)
    {
      Data = data;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Always writes the element, so a null or empty value produces &lt;tag&gt;&lt;/tag&gt;; the
    /// blank case also records a "Campo em Branco" error for id and headerReference.
    /// </summary>
    protected void AddTag(string tag, string value, StringBuilder sb, string id, string headerReference)
    {
      if (string.IsNullOrEmpty(value))
        Engine.CreateError(new TransformError(NumberLine, id, headerReference, tag, "Campo em Branco", ""));
      sb.Append(string.Format(formatedTag, tag, value));
    }

    /// <summary>
    /// Applies the same blank check as AddTag but writes nothing, so a caller can validate a field
    /// without emitting it.
    /// </summary>
    protected void VerifyTag(string tag, string value, string id, string grupo)
    {
      if (string.IsNullOrEmpty(value))
        Engine.CreateError(new TransformError(NumberLine, id, grupo, tag, "Campo em Branco", ""));
    }

    /// <summary>
    /// Writes the element only when value has non-whitespace text; a null value throws from Trim.
    /// </summary>
    protected void AddOptionalTag(string tag, string value, StringBuilder sb)
    {
      if (value.Trim().Length > 0)
        sb.Append(string.Format(formatedTag, tag, value));
    }

    /// <summary>
    /// Reads the value only when the index lies within the array, so a record shorter than the
    /// layout omits the element instead of failing.
    /// </summary>
    protected void AddOptionalTag(string optionalPropertyName, string[] values, int optionalPropertyIndex, StringBuilder sb)
    {
      if (values.Length - 1 < optionalPropertyIndex)
        return;
      string value = null;

      try
      {
        value = values[optionalPropertyIndex];
      }
      catch
      {
        // A negative index passes the length check but throws here; it is caught and treated as an
        // absent field.
        return;
      }

      if (value.Trim().Length > 0)
        sb.Append(string.Format(formatedTag, optionalPropertyName, value));
    }

    /// <summary>
    /// Writes the element unconditionally, with no blank check and no error.
    /// </summary>
    protected void AddTagEmpty(string tag, string value, StringBuilder sb)
    {
      sb.Append(string.Format(formatedTag, tag, value));
    }

    /// <summary>
    /// Treats tags as one group. If every value is null or whitespace, nothing is written and no
    /// error is raised. Otherwise each blank non-optional member records an error and each
    /// non-empty member is written. Example: vBC="10", pICMS="" (mandatory), vCred="" (optional)
    /// gives one error for pICMS and writes only &lt;vBC&gt;10&lt;/vBC&gt;.
    /// </summary>
    protected void AddOptionalMandatoryTagGroup(StringBuilder sb, string id, string grupo, params Tag[] tags)
    {
      if (tags.All(x => string.IsNullOrWhiteSpace(x.Value)))
        return;

      foreach (var tag in tags)
      {
        if (string.IsNullOrEmpty(tag.Value) && !tag.Optional)
          Engine.CreateError(new TransformError(NumberLine, id, grupo, tag.Name, "Campo em Branco", ""));

        // The group test above uses IsNullOrWhiteSpace but these tests use IsNullOrEmpty, so a
        // whitespace-only value inside a filled group is written as is and raises no error.
        if (!string.IsNullOrEmpty(tag.Value))
          sb.Append(string.Format(formatedTag, tag.Name, tag.Value));
      }
    }

    /// <summary>
    /// Writes only the opening element with one attribute, e.g. &lt;tag attr="v"&gt;, so the caller
    /// must append the content and the closing element. A blank attribute value still writes
    /// attr="" and reports an error whose group is the bracketed tag name.
    /// </summary>
    protected void AddAttributes(string tag, string attribute, string valueAttribute, StringBuilder sb, string id)
    {
      if (string.IsNullOrEmpty(valueAttribute))
        Engine.CreateError(new TransformError(NumberLine, id, "<" + tag + ">", "", "Campo em Branco", ""));
      sb.Append("<").Append(tag).Append(" ").Append(attribute).Append("=\"").Append(valueAttribute).Append("\">");
    }

    /// <summary>
    /// Verifies the data through the chain registered for this type.
    /// </summary>
    public virtual void Verify()
    {
      // Chains are looked up by the runtime type, so each subclass gets its own chain; when none
      // is registered, nothing is checked.
      var chain = Chains.Singletons.ChainSingleton.Instance.Chain(GetType());
      if (chain == null)
        return;
      try
      {
        // The cast below requires the concrete subclass to implement ITransformToXmlCommand. Any
        // exception from the split, the cast or the chain is caught and discarded, so Verify
        // always returns normally.
        var lines = new List<string>(Data.Split(Separator));
        chain.ExecuteChain(lines, (ITransformToXmlCommand)this);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Delegates to the command list and uses neither Data nor the registered chain.
    /// </summary>
    public void Verify(TransformToXmlCommandList commands)
    {
      commands.Verify();
    }

    /// <summary>
    /// Compares the first four characters of line against tributeRegs, so "3100;..." returns true.
    /// A null line or one shorter than four characters throws from Substring.
    /// </summary>
    public bool isTribute(string line)
    {
      return Array.BinarySearch(tributeRegs, line.Substring(0, 4)) >= 0;
    }

    #endregion

    #region IsCpf

    /// <summary>
    /// Strips every non-digit first, so "111.444.777-35" and "11144477735" are treated alike.
    /// Anything other than 11 digits returns false, and any exception is turned into false.
    /// </summary>
    public static bool IsCpf(string value)
    {
      try
      {
        var digito = new int[14];
        var dv = new int[2];

        value = Regex.Replace(value, "[^0-9]", string.Empty);

        if (value.Length == Modulo11)
        {
          for (var i = 0; i <= 10; i++)

            digito[i] = Convert.ToInt32(value.Substring(i, 1));

          for (var k = 0; k <= 1; k++)
          
          {
            var vdv = 0;

            for (var i = 0; i <= 8 + k; i++)

              vdv = vdv + (digito[i] * ((10 + k) - i));

            // Worked example for 11144477735: the first pass sums
            // 1·10+1·9+1·8+4·7+4·6+4·5+7·4+7·3+7·2 = 162, and 1620 % 11 = 3. The second pass also
            // weights that 3 by 2, sums 204, and 2040 % 11 = 5. Both match the final digits 3 and
            // 5.
            dv[k] = (vdv * 10) % Modulo11;

            // A remainder of 10 can't be a single digit, so it counts as 0.
            if (dv[k] == 10)

              dv[k] = 0;
          }
          return ((dv[0] == digito[9]) && (dv[1] == digito[10]));
        }

        return false;
      }
      catch (Exception)
      {
        return false;
      }
    }    

    #endregion

    #region IsCnpj

    /// <summary>
    /// Unlike IsCpf, no punctuation is removed. The value must be exactly 14 characters, so the
    /// formatted "11.222.333/0001-81" returns false, and any exception also returns false.
    /// </summary>
    public static bool IsCnpj(string value)
    {
      try
      {
        if (string.IsNullOrWhiteSpace(value))
          return false;

        if (value.Length != 14)
          return false;

        // The first twelve positions may be digits or uppercase letters A–Z; lowercase or any
        // other character returns false. The last two positions, the check digits, must be
        // numeric.
        for (int i = 0; i < 12; i++)
        {
          char c = value[i];
          if (!char.IsDigit(c))
          {
            if (c < 'A' || c > 'Z')
              return false;
          }
        }

        if (!char.IsDigit(value[12]) || !char.IsDigit(value[13]))
          return false;

        var digits = value.Substring(0, 12);

        // Worked example for 11222333000181: 112223330001 weighted by PesosPrimeiroDV sums to 102,
        // 102 % 11 = 3, so dv1 = 8. Then 1122233300018 weighted by PesosSegundoDV sums to 120, 120
        // % 11 = 10, so dv2 = 1. Both match "81".
        int dv1 = CalculateDigit(digits, PesosPrimeiroDV);
        // Appending the single-digit int gives 13 characters, matching the 13 weights that
        // CalculateDigit requires.
        int dv2 = CalculateDigit(digits + dv1, PesosSegundoDV);

        return (value[12] - '0' == dv1) && (value[13] - '0' == dv2);
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Read from the right, the weights run 2 to 9 and then restart at 2. The second table is one
    /// longer because it also weights the first check digit.
    /// </summary>
    private static readonly int[] PesosPrimeiroDV = { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
    private static readonly int[] PesosSegundoDV = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

    /// <summary>
    /// Takes the weighted sum modulo 11. Remainders 0 and 1 give 0, and any other remainder r gives
    /// 11 − r, so the result is always 0–9.
    /// </summary>
    private static int CalculateDigit(string input, int[] weights)
    {
      if (input == null) throw new ArgumentNullException(nameof(input));
      if (weights == null) throw new ArgumentNullException(nameof(weights));
      if (input.Length != weights.Length)
        throw new ArgumentException("Tamanho da entrada deve ser igual ao tamanho dos pesos.");

      long sum = 0;
      for (int i = 0; i < input.Length; i++)
      {
        sum += CharToValue(input[i]) * weights[i];
      }

      int mod = (int)(sum % 11);

      if (mod == 0 || mod == 1)
        return 0;

      return Modulo11 - mod;
    }

    /// <summary>
    /// Returns the character's distance from '0', so digits give 0–9 and uppercase letters give 17
    /// ('A') to 42 ('Z'); this is how letters take part in the CNPJ sum.
    /// </summary>
    private static int CharToValue(char c)
    {
      int v = c - '0';
      if (v < 0) throw new ArgumentException("Caractere inválido para cálculo: " + c);
      return v;
    }

    #endregion

    #region Classes

    /// <summary>
    /// Opening elements of the groups the commands write.
    /// </summary>
    protected static class OpenTag
    {
      public const string ConhecimentoInfAdFiscoTag = "<infAdFisco>";
      public const string IcmsIcms20Tag = "<ICMS20>";
      public const string IcmsIcms45Tag = "<ICMS45>";
      public const string IcmsIcms60Tag = "<ICMS60>";
      public const string IcmsIcms90Tag = "<ICMS90>";
      public const string IcmsIcmsDifalUfFimTag = "<ICMSUFFim>";
      public const string IcmsIcmsOutraUfTag = "<ICMSOutraUF>";
      public const string IcmsIcmsSnTag = "<ICMSSN>";
      public const string InfCargaTag = "<infCarga>";
      public const string ProPredTag = "<proPred>";
    }

    /// <summary>
    /// Closing elements matching OpenTag.
    /// </summary>
    protected static class CloseTag
    {
      public const string ConhecimentoInfAdFiscoTag = "</infAdFisco>";
      public const string IcmsIcms20Tag = "</ICMS20>";
      public const string IcmsIcms45Tag = "</ICMS45>";
      public const string IcmsIcms60Tag = "</ICMS60>";
      public const string IcmsIcms90Tag = "</ICMS90>";
      public const string IcmsIcmsDifalUfFimTag = "</ICMSUFFim>";
      public const string IcmsIcmsOutraUfTag = "</ICMSOutraUF>";
      public const string IcmsIcmsSnTag = "</ICMSSN>";
      public const string InfCargaTag = "</infCarga>";
      public const string ProPredTag = "</proPred>";
    }

    /// <summary>
    /// A name/value pair for AddOptionalMandatoryTagGroup. Optional chooses between the OptionalTag
    /// and OptionalMandatoryTag behaviour within the group.
    /// </summary>
    protected class Tag
    {
      #region Names

      // Element names the commands write through AddTag.
      public const string CBenef = "cBenef";
      public const string CST = "CST";
      public const string IndSN = "indSN";
      public const string InfAdFisco = "infAdFisco";
      public const string PFCPUFFim = "pFCPUFFim";
      public const string PICMS = "pICMS";
      public const string PICMSInter = "pICMSInter";
      public const string PICMSOutraUF = "pICMSOutraUF";
      public const string PICMSSTRet = "pICMSSTRet";
      public const string PICMSUFFim = "pICMSUFFim";
      public const string PRedBC = "pRedBC";
      public const string PRedBCOutraUF = "pRedBCOutraUF";
      public const string VBC = "vBC";
      public const string VBCOutraUF = "vBCOutraUF";
      public const string VBCSTRet = "vBCSTRet";
      public const string VBCUFFim = "vBCUFFim";
      public const string VCarga = "vCarga";
      public const string VCargaAverb = "vCargaAverb";
      public const string VCred = "vCred";
      public const string VFCPUFFim = "vFCPUFFim";
      public const string VICMS = "vICMS";
      public const string VICMSDeson = "vICMSDeson";
      public const string VICMSOutraUF = "vICMSOutraUF";
      public const string VICMSSTRet = "vICMSSTRet";
      public const string VICMSUFFim = "vICMSUFFim";
      public const string VICMSUFIni = "vICMSUFIni";
      public const string VTotTrib = "vTotTrib";
      public const string XOutCat = "xOutCat";

      #endregion

      #region Properties

      public string Name { get; set; }
      public string Value { get; set; }
      public bool Optional { get; set; }

      #endregion

      #region Constructors

      public Tag()
      {
      }

      /// <summary>
      /// A position past the end of values gives an empty Value instead of an exception, so a short
      /// record leaves the tag blank. optional defaults to false, which makes the tag mandatory
      /// once its group is filled.
      /// </summary>
      public Tag(string name, string[] values, int position, bool optional = false)
      {
        if (values.Length - 1 < position)
          Value = string.Empty;
        else
          Value = values[position];

        Name = name;
        Optional = optional;
      }

      #endregion
    }

    #endregion
  }
}
