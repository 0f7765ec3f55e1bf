// Stand-in for CredentialManagement.Credential (Windows Credential Manager wrapper). The entries live in a
// local JSON file: $CREDENTIAL_STORE if set, else credentials.json under the user's application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace CredentialManagement
{
    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    public class Credential : IDisposable
    {
        private static readonly object Trava = new object();

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Description { get; set; }
        public PersistanceType PersistanceType { get; set; } = PersistanceType.LocalComputer;

        public Credential() { }

        public Credential(string username, string password, string target)
        {
            Username = username;
            Password = password;
            Target = target;
        }

        public static string CaminhoArmazenamento =>
            Environment.GetEnvironmentVariable("CREDENTIAL_STORE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "credentials.json");

        /// <summary>Fills Username and Password from the stored entry of Target; false when there is none.</summary>
        public bool Load()
        {
            var entradas = Ler();
            if (Target == null || !entradas.TryGetValue(Target, out var entrada))
                return false;

            Username = entrada.Username;
            Password = entrada.Password;
            Description = entrada.Description;
            return true;
        }

        public bool Exists() => Target != null && Ler().ContainsKey(Target);

        public bool Save()
        {
            if (string.IsNullOrEmpty(Target))
                throw new InvalidOperationException("Target must be specified to save a credential.");

            lock (Trava)
            {
                var entradas = Ler();
                // This stub neither stores nor reads back PersistanceType. The library passes it
                // to Windows Credential Manager as the persistence of the entry.
                entradas[Target] = new Entrada { Username = Username, Password = Password, Description = Description };
                Gravar(entradas);
            }
            return true;
        }

        public bool Delete()
        {
            lock (Trava)
            {
                var entradas = Ler();
                var removida = Target != null && entradas.Remove(Target);
                Gravar(entradas);
                return removida;
            }
        }

        public void Dispose() { }

        private static Dictionary<string, Entrada> Ler()
        {
            var caminho = CaminhoArmazenamento;
            if (!File.Exists(caminho))
                return new Dictionary<string, Entrada>();

            return JsonConvert.DeserializeObject<Dictionary<string, Entrada>>(File.ReadAllText(caminho))
                   ?? new Dictionary<string, Entrada>();
        }

        private static void Gravar(Dictionary<string, Entrada> entradas)
        {
            var caminho = CaminhoArmazenamento;
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllText(caminho, JsonConvert.SerializeObject(entradas, Formatting.Indented));
        }

        private class Entrada
        {
            public string Username { get; set; }
            public string Password { get; set; }
            public string Description { get; set; }
        }
    }
}
