/*
 * Holds the PCL settings for one page, taken from a print command, and exposes them as
 * ready-to-write command strings. Tray, duplex and PJL values pass through formatting extensions
 * each time they are read, while the paper and position strings are built from escape sequences.
 * The two methods rewrite PclData in place, so it must be set before either is called.
 */
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PclPage
    {
        /// <summary>
        /// The ASCII escape character that starts every PCL sequence built here.
        /// </summary>
        const string _esc = "\u001B";

        private string _duplex;
        private string _tray;
        private string _pjlHeader;
        private string _pjlFooter;

        public virtual string PjlHeader
        {
            get
            {
                // Stored raw and formatted on each read.
                return _pjlHeader.FormatPjlCommand();
            }
            set
            {
                this._pjlHeader = value;
            }
        }

        public virtual string PjlFooter
        {
            get
            {
                return _pjlFooter.FormatPjlCommand();
            }
            set
            {
                this._pjlFooter = value;
            }
        }

        public virtual bool IsDuplex { get; set; }

        public virtual string PrescribeTray { get; set; }

        public virtual bool IsPaperA5 { get; set; }
        
        public virtual string PclData { get; set; }

        public virtual string PositionH { get; set; }

        public virtual string PositionV { get; set; }

        public virtual string Paper
        {
            get
            {
                // Only the A5 flag chooses between the two fixed sequences.
                if (IsPaperA5)
                    return  $"{_esc}&l25A{_esc}&l0O{_esc}&l25A{_esc}&l1l0E";
                else
                    return $"{_esc}&l26A{_esc}&l0O{_esc}&l26A{_esc}&l0l0E";
            }
        }

        public virtual string Duplex
        {
            get
            {
                // Duplex text is emitted only when IsDuplex is set, whatever value was assigned.
                if (IsDuplex)
                    return this._duplex.FormatPclCommand();
                else
                    return string.Empty;
            }
            set
            {
                this._duplex = value;
            }
        }

        public virtual string Tray
        {
            get
            {
                return this._tray.FormatPclCommand();
            }
            set
            {
                this._tray = value;
            }
        }

        public virtual string PositionFront
        {
            get
            {
                // Front and back share the vertical default but use opposite horizontal defaults,
                // "-180u" and "180u". Values that are given are used unchanged on both sides.
                string positionH = PositionH.EmptyNullOrWhiteSpace() ? "-180u" : PositionH;
                string positionV = PositionV.EmptyNullOrWhiteSpace() ? "36Z" : PositionV;
                return $"{_esc}&l{positionH}{positionV}";
            }
        }

        public virtual string PositionBack
        {
            get
            {
                string positionH = PositionH.EmptyNullOrWhiteSpace() ? "180u" : PositionH;
                string positionV = PositionV.EmptyNullOrWhiteSpace() ? "36Z" : PositionV;
                return $"{_esc}&l{positionH}{positionV}";
            }
        }

        public virtual void ChangePrescribeTray()
        {
            if (PrescribeTray.NotEmptyNullOrWhiteSpace())
            {
                var segment1 = $"{_esc}*r0F";

                // Every "ESC*r0F" gets the PSRC command for the tray appended twice; nothing
                // changes when the tray is blank.
                var segment2 = $"{_esc}*r0F!R!PSRC{PrescribeTray};EXIT;!R!PSRC{PrescribeTray};EXIT;";

                this.PclData = this.PclData.Replace(segment1, segment2);
            }
        }

        public virtual void RemoveCommandsFromPcl()
        {
            // A trailing ESC E is two characters, hence Length - 2.
            if (this.PclData.EndsWith($"{_esc}E"))
                this.PclData = this.PclData.Remove(this.PclData.Length - 2);

            // The first 42 characters are always cut, so a PclData shorter than that throws.
            this.PclData = this.PclData.Remove(0, 42);
        }
    }
}
