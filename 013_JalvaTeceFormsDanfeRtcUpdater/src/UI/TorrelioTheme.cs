/*
 * Holds the shared palette and styling helpers for the app's forms: fixed colors, two button
 * styles and an icon loader. TryLoadAppIcon tries three sources in order: an embedded resource,
 * then a file beside the app found through ResolveResourcePath, then the executable's associated
 * icon. Each stage swallows its exceptions so a failure falls through to the next, and null is
 * returned only when all three fail.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    public static class TorrelioTheme
    {
        /// <summary>
        /// Header and Primary hold the same value, as do Surface and GridAlt, and PrimarySoft and
        /// GridSelection, so editing one of a pair leaves the other unchanged.
        /// </summary>
        public static readonly Color Header = Color.FromArgb(21, 101, 192);
        public static readonly Color HeaderDark = Color.FromArgb(13, 71, 161);
        public static readonly Color HeaderSubtitle = Color.FromArgb(210, 225, 245);
        public static readonly Color Surface = Color.FromArgb(246, 248, 252);
        public static readonly Color Panel = Color.White;
        public static readonly Color Primary = Color.FromArgb(21, 101, 192);
        public static readonly Color PrimarySoft = Color.FromArgb(232, 241, 251);
        public static readonly Color Text = Color.FromArgb(51, 65, 85);
        public static readonly Color TextStrong = Color.FromArgb(30, 41, 59);
        public static readonly Color TextMuted = Color.FromArgb(100, 116, 139);
        public static readonly Color Border = Color.FromArgb(203, 213, 225);
        public static readonly Color BorderSoft = Color.FromArgb(226, 232, 240);
        public static readonly Color Success = Color.FromArgb(22, 163, 74);
        public static readonly Color Danger = Color.FromArgb(220, 38, 38);
        public static readonly Color GridAlt = Color.FromArgb(246, 248, 252);
        public static readonly Color GridSelection = Color.FromArgb(232, 241, 251);

        /// <summary>
        /// A null button is ignored; otherwise it gets a flat, borderless look filled with Primary
        /// and white bold text.
        /// </summary>
        public static void ApplyPrimaryButton(Button button)
        {
            if (button == null) return;
            button.BackColor = Primary;
            button.ForeColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            // Visual-style back color must be off, or the system theme paints over the BackColor
            // set above.
            button.UseVisualStyleBackColor = false;
            button.Cursor = Cursors.Hand;
        }

        public static void ApplySecondaryButton(Button button)
        {
            if (button == null) return;
            button.BackColor = Color.White;
            button.ForeColor = Text;
            button.FlatStyle = FlatStyle.Flat;
            // Unlike the primary style, the secondary button keeps a one-pixel Border-colored
            // outline on a white fill.
            button.FlatAppearance.BorderColor = Border;
            button.FlatAppearance.BorderSize = 1;
            button.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            button.UseVisualStyleBackColor = false;
            button.Cursor = Cursors.Hand;
        }

        public static Icon TryLoadAppIcon()
        {
            try
            {
                var asm = Assembly.GetExecutingAssembly();
                // Matches by suffix, ignoring case, because manifest resource names carry a
                // namespace and folder prefix; the first match wins.
                var resourceName = asm.GetManifestResourceNames()
                    .FirstOrDefault(n => n.EndsWith("torrelio_novo.ico", StringComparison.OrdinalIgnoreCase));

                if (!string.IsNullOrEmpty(resourceName))
                {
                    using (var stream = asm.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            // The icon is cloned so the returned copy stays usable after the using
                            // blocks dispose the stream and the loaded icon.
                            using (var icon = new Icon(stream))
                                return (Icon)icon.Clone();
                        }
                    }
                }
            }
            catch { }

            try
            {
                var path = ResolveResourcePath("torrelio_novo.ico");
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    using (var icon = new Icon(path))
                        return (Icon)icon.Clone();
                }
            }
            catch { }

            try
            {
                // Last resort: the icon Windows associates with the running executable file.
                var exe = Application.ExecutablePath;
                if (!string.IsNullOrEmpty(exe) && File.Exists(exe))
                    return Icon.ExtractAssociatedIcon(exe);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Returns the first existing file among &lt;base&gt;\Resources\fileName and
        /// &lt;base&gt;\fileName. It checks the app domain's base directory before the assembly's
        /// folder, skips blank bases, and returns null when nothing matches.
        /// </summary>
        private static string ResolveResourcePath(string fileName)
        {
            var bases = new[]
            {
                AppDomain.CurrentDomain.BaseDirectory,
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
            };

            foreach (var baseDir in bases)
            {
                if (string.IsNullOrWhiteSpace(baseDir))
                    continue;

                var resourcePath = Path.Combine(baseDir, "Resources", fileName);
                if (File.Exists(resourcePath))
                    return resourcePath;

                var rootPath = Path.Combine(baseDir, fileName);
                if (File.Exists(rootPath))
                    return rootPath;
            }

            return null;
        }
    }
}
