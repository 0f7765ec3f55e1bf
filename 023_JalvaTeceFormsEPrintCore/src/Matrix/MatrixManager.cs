/*
 * Builds and caches form layouts for matrix printing. GetMatrixForm returns the cached MatrixForm
 * for a key, or deserializes the key's model, drops registers with a zero X or Y, expands repeated
 * registers into one copy per occurrence, groups registers into lines by YPosition and turns
 * command text into control characters through CreateCmd. Access goes through the lazily created
 * singleton, and every caller of a key gets the same MatrixForm instance, so callers must not
 * change it.
 */
using JalvaTec.eForms.EPrint.Core.Matrix.Model;
using JalvaTec.eForms.EPrint.Core.Matrix.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixManager
  {
    private static MatrixManager _instance;

    /// <summary>
    /// Creation uses the same static _lock as the cache, so concurrent first calls get one
    /// instance.
    /// </summary>
    public static MatrixManager Instance
    {
      get 
      {
        lock (_lock)
          if (null == _instance) _instance = new MatrixManager();
        return _instance;
      }
    }

    IDictionary<string, MatrixForm> _matrixForms = new Dictionary<string, MatrixForm>();

    private MatrixManager()
    {
    }

    /// <summary>
    /// Lookup and build run under the lock, so a key is built once even when threads race; a build
    /// that throws stores nothing and is tried again next call.
    /// </summary>
    public MatrixForm GetMatrixForm(string key)
    {
      MatrixForm form;

      lock (_lock)
        if (!_matrixForms.TryGetValue(key, out form))
        {
          form = CreateStructure(key);
          _matrixForms[key] = form;
        }

      return form;
    }

    private MatrixForm CreateStructure(string key)
    {
      MatrixVO model = Utility.Deserialize(key);

      #region martelada
      model.Registers.Sort();

      foreach (var item in model.Registers.ToArray())
      {
        if (0 == item.XPosition || 0 == item.YPosition)
        {
          model.Registers.Remove(item);
          continue;
        }
        else if (item.RepeatOccurs > 0)
        {
          // Example: Atribute 'Item' with RepeatOccurs 2 becomes 'Item.', and the copies get
          // 'Item.0' and 'Item.1' at YPosition and YPosition+1; 'A|B' becomes 'A._B', giving
          // 'A.0_B' and 'A.1_B'. Every dot is replaced, so dots already in the name also receive
          // the index.
          if (item.Atribute.Contains("|"))
          {
            item.Atribute = item.Atribute.Replace("|", "._");
          }
          else
          {
            item.Atribute = item.Atribute + ".";
          }

          for (int i = 0; i < item.RepeatOccurs; i++)
          {
            RegisterVO newVO = new RegisterVO();

            newVO.CharLimit = item.CharLimit;
            newVO.XPosition = item.XPosition;
            newVO.YPosition = item.YPosition + i;
            newVO.Align = item.Align;
            newVO.IsMultiline = item.IsMultiline;
            newVO.Atribute = item.Atribute.Replace(".", "." + i);
            newVO.StartCmd = item.StartCmd;
            newVO.EndCmd = item.EndCmd;

            model.Registers.Add(newVO);
          }
          model.Registers.Remove(item);
        }
      }
      model.Registers.Sort();
      #endregion

      MatrixForm form = new MatrixForm();
      form.StartCmdGlobal = model.StartCmdGlobal;
      form.EndCmdGlobal = model.EndCmdGlobal;
      form.LineNumber = model.LineNumber;

      MatrixLine line = new MatrixLine();
      int xpos = 0;

      foreach (RegisterVO register in model.Registers)
      {
        if (register.YPosition > 0)
        {
          // Appends empty lines until the count equals YPosition, so the register lands in
          // Lines[YPosition - 1]; for example Y=3 on a one-line form adds two lines and goes into
          // the third.
          while (register.YPosition != form.Lines.Count)
          {
            line = new MatrixLine();
            form.Lines.Add(line);

            xpos = 0;
          }

          if (register.YPosition == form.Lines.Count)
          {
            MatrixColumn column = new MatrixColumn();
            column.Id = register.Atribute;
            column.Size = register.CharLimit;
            column.XPos = register.XPosition;
            column.isMultiline = register.IsMultiline;
            column.Alignment = (Align)register.Align;
            column.StartCmd = CreateCmd(register.StartCmd);
            column.EndCmd = CreateCmd(register.EndCmd);
            line.Columns.Add(column);

            xpos = register.XPosition + register.CharLimit + 1;
          }
        }
      }

      form.StartCmdGlobal = CreateCmd(model.StartCmdGlobal);
      form.EndCmdGlobal = CreateCmd(model.EndCmdGlobal);

      return form;
    }

    /// <summary>
    /// Converts command text to control characters: 'ESC' becomes char 0x1B, '&lt;n&gt;' is read as
    /// decimal and '[hh]' as hexadecimal, so '&lt;27&gt;' and '[1B]' both yield char 27. Null or
    /// empty input is returned unchanged; a non-number between the brackets makes Convert.ToInt32
    /// throw.
    /// </summary>
    private string CreateCmd(string cmd)
    {
      if (string.IsNullOrEmpty(cmd))
        return cmd;

      cmd = cmd.Replace("ESC", ((char)(0x1B)).ToString());
      char[] chars = cmd.ToCharArray();
      string commandhex = "";
      bool startComandAngle = false;

      foreach (char character in chars)
      {
        if (character == '>')
        {
          startComandAngle = false;
          commandhex += character.ToString();
          cmd = cmd.Replace(commandhex, ((char)Convert.ToInt32(commandhex.Replace("<", "").Replace(">", ""))).ToString());
          commandhex = "";
        }
        if (character == '<' | startComandAngle)
        {
          startComandAngle = true;
          commandhex += character.ToString();
        }
      }

      startComandAngle = false;
      foreach (char character in chars)
      {
        if (character == ']')
        {
          startComandAngle = false;
          commandhex += character.ToString();
          cmd = cmd.Replace(commandhex, ((char)Convert.ToInt32(commandhex.Replace("[", "").Replace("]", ""), 16)).ToString());
          commandhex = "";
        }
        if (character == '[' | startComandAngle)
        {
          startComandAngle = true;
          commandhex += character.ToString();
        }
      }

      return cmd;
    }

    private static object _lock = new object();
  }
}
