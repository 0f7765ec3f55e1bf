/*
 * Checks a candidate password against a fixed set of composition rules and builds a Portuguese
 * error message listing each rule it breaks. The main check runs independent regex tests, plus a
 * scan for runs of three consecutive characters. Each failure goes into one of two buckets: what
 * the password lacks, or what it must not contain. Its result is an empty string when every check
 * passes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.Util
{
    public static class PasswordAdvisor
    {
        /// <summary>
        /// Static and not readonly, so any caller can replace this text at runtime; the check
        /// method below does not read it.
        /// </summary>
        public static string PasswordValidationMessage = "A senha deve conter:\n" +
                                                         "  - Mínimo de 13 caracteres\n" +
                                                         "  - Mínimo de um caractere numérico\n" +
                                                         "  - Mínimo de uma letra maiúscula e uma minúscula(por exemplo: a, A)\n" +
                                                         "  - Mínimo de um caractere especial (ex.:@, !, #)\n" +
                                                         "A senha não deve conter:\n" +
                                                         "  - ID do usuário\n" +
                                                         "  - Caracteres em sequencia(por exemplo: 1234 ou abcd ) e máximo de 2 caracteres em sequencia\n" +
                                                         "  - Mais do que dois caracteres em sequencia (por exemplo: AA , aa, 22)";

        /// <summary>
        /// Collects failures into two builders and joins them, with the "must not contain" block
        /// first; a blank line follows it whenever it is present.
        /// </summary>
        public static string CheckStrengthAndGetValidationMessage(string password, string userName)
        {
            var problems = new StringBuilder();
            var requisitos = new StringBuilder();

            if (password.Length < 13)
                problems.AppendLine("  - No mínimo 13 caracteres");

            if (!Regex.Match(password, @"\d+").Success)
                problems.AppendLine("  - Mínimo de um caractere numérico");

            if (!Regex.Match(password, "[a-z]").Success || !Regex.Match(password, "[A-Z]").Success)
                problems.AppendLine("  - Mínimo de uma letra maiúscula e uma minúscula(por exemplo: a, A)");

            if (!Regex.Match(password, @"[~`!@#$%\^\&\*\(\)\-_\+=\[\{\]\}\|\\;:'\""<\,>\.\?\/£]").Success)
                problems.AppendLine("  - Mínimo de um caractere especial (ex.:@,!,#)");

            // The user name is escaped so characters such as '.' or '+' in it match literally;
            // IgnoreCase makes "JOAO" inside "xJoao9" count as containing "joao".
            if (Regex.IsMatch(password, $@".*{Regex.Escape(userName)}.*", RegexOptions.IgnoreCase))
                requisitos.AppendLine("  - ID do usuário");

            if (SenhaContemSequencia(password))
                requisitos.AppendLine("  - Caracteres em sequencia(por exemplo: 1,2,3,4 ou a, b, c, d ) e máximo de 2 caracteres em sequencia");

            // Matches one character followed by at least two copies of itself, case-insensitively,
            // so "aAa" and "222" fail but "22" passes.
            if (Regex.IsMatch(password, @"(.)\1{2,}", RegexOptions.IgnoreCase))
                requisitos.AppendLine("  - Mais do que dois caracteres em sequencia (por exemplo: AA , aa, 22)");

            var mensagemDeErro = new StringBuilder();

            if (requisitos.Length > 0)
                mensagemDeErro.AppendLine($"A senha não deve conter: {requisitos}");

            // Adds the separator only when the first block was written, so a lone "must contain"
            // block has no leading blank line.
            if (mensagemDeErro.Length > 0)
                mensagemDeErro.AppendLine();

            if (problems.Length > 0)
                mensagemDeErro.AppendLine($"A senha deve conter: {problems}");

            return mensagemDeErro.ToString();
        }

        public static bool SenhaContemSequencia(string senha)
        {
            // Slides a three-character window from index 1 to Length-2; passwords shorter than
            // three characters never enter the loop and return false.
            for (int i = 1; i < senha.Length - 1; i++)
            {
                var char1 = char.ToUpper(senha[i - 1]);
                var char2 = char.ToUpper(senha[i]);
                var char3 = char.ToUpper(senha[i + 1]);

                if (ESequencia(char1, char2, char3))
                    return true;
            }
            return false;
        }

        public static bool ESequencia(char char1, char char2, char char3)
        {
            // Compares code points, so "ABC" (65,66,67) and "CBA" match, as do digits like "321"
            // and adjacent symbols; upper-casing beforehand makes "aBc" match too.
            return (char1 + 1 == char2 && char2 + 1 == char3) || (char1 - 1 == char2 && char2 - 1 == char3);
        }
    }
}
