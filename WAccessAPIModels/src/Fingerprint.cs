/*
 * Maps rows of CHFingerprintsView with a two-part key, so one CHID can hold several rows, one for
 * each FingerIndex.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    [Table("CHFingerprintsView")]
    public class Fingerprint
    {
        /// <summary>
        /// Column Order sets the order of the key parts: CHID first, then FingerIndex.
        /// </summary>
        [Key, Column(Order = 0)]
        public int CHID { get; set; }
        [Key, Column(Order = 1)]
        public int FingerIndex { get; set; }
        public bool IsDuress { get; set; }
        public string TemplateZK { get; set; }
        public byte[] TemplateGriaule { get; set; }
        public byte[] FingerprintImage { get; set; }
    }
}
