/*
 * Holds the radar settings block that is exchanged as text with a device. FromResponse fills the
 * fields from a "#config" reply, and ToRequest turns them back into a "#set_config=" command. The
 * attributed properties expose the same fields for editing in a property grid. The usual round
 * trip is to parse a reply, let values be changed through the properties, then send ToRequest's
 * output. Because this is a struct, changes made through a copy do not reach the original.
 */
namespace NorreRen
{
    using System;
    using System.ComponentModel;

    public struct AdminParams
    {
        private byte agcGainThld_H;
        private byte agcGainThld_L;
        private byte radarLPF_CUT;
        private uint noiseTHLD;
        private float targetSpeed_dQ;
        private float targetLevel_dQ;
        private uint targetMaxWeight;
        private uint targetMinValidDet;
        private uint targetMaxMissing;
        private uint targetTimeLimit;
        private uint targetMaxTime;
        private uint targetSpeedAvg;
        private UInt32 cosineCorrectionAngle;
        private UInt32 minimumCutoffSpeed;
        /// <summary>
        /// Expects the text after the first colon to be a semicolon list of at least twelve
        /// unsigned integers. Fewer items throw IndexOutOfRangeException, non-numeric items throw
        /// FormatException, and a reply with no colon fails on strArray[1]. Fields are assigned in
        /// order, so a throw partway through leaves the earlier fields already updated.
        /// </summary>
        public void FromResponse(string response)
        {
            string[] strArray;
            // Any other reply is ignored, and every field keeps its current value.
            if (!response.StartsWith("#config")) return;
            strArray = response.Split(":".ToCharArray());
            // Only the segment between the first and second colon is used; any later
            // colon-separated text is dropped.
            strArray = strArray[1].Split(";".ToCharArray());
            this.agcGainThld_H =  byte.Parse(strArray[0]);
            this.agcGainThld_L = byte.Parse(strArray[1]);
            this.radarLPF_CUT = byte.Parse(strArray[2]);
            this.noiseTHLD = uint.Parse(strArray[3]);
            // Speed and level arrive in thousandths, so a wire value of 1500 becomes 1.5f.
            this.targetSpeed_dQ = uint.Parse(strArray[4]) / 1000f;
            this.targetLevel_dQ = uint.Parse(strArray[5]) / 1000f;
            this.targetMaxWeight = uint.Parse(strArray[6]);
            this.targetMinValidDet = uint.Parse(strArray[7]);
            this.targetMaxMissing = uint.Parse(strArray[8]);
            this.targetTimeLimit = uint.Parse(strArray[9]);
            this.targetMaxTime = uint.Parse(strArray[10]);
            this.targetSpeedAvg = uint.Parse(strArray[11]);
            
            // Check if cosine correction angle is provided
            if (strArray.Length > 12)
            {
                // When this item is absent, the field keeps its previous value (zero for a new
                // struct), and ToRequest still sends it.
                this.cosineCorrectionAngle = UInt32.Parse(strArray[12]);
            }

            // Check if minimum cut-off speed is provided
            if (strArray.Length > 13)
            {
                this.minimumCutoffSpeed = UInt32.Parse(strArray[13]);
            }
        }

        /// <summary>
        /// Writes all fourteen values in the same order FromResponse reads them. Each value is
        /// zero-padded to a minimum width by its D format, so a byte of 7 with D3 gives "007";
        /// wider values are written in full rather than cut. A CRLF sits before and after the
        /// command.
        /// </summary>
        public string ToRequest()
        {
            return "\r\n#set_config=" +
            this.agcGainThld_H.ToString("D3")+ ";" +
            this.agcGainThld_L.ToString("D3") + ";" +
            this.radarLPF_CUT.ToString("D3") + ";" +
            this.noiseTHLD.ToString("D4") + ";" +
            ((UInt32)(this.targetSpeed_dQ*1000)).ToString("D5") + ";" +
            ((UInt32)(this.targetLevel_dQ * 1000)).ToString("D5") + ";" +
            this.targetMaxWeight.ToString("D4") + ";" +
            this.targetMinValidDet.ToString("D3") + ";" +
            this.targetMaxMissing.ToString("D4") + ";" +
            this.targetTimeLimit.ToString("D4") + ";" +
            this.targetMaxTime.ToString("D4") + ";" +
            this.targetSpeedAvg.ToString("D4") + ";" +
            this.cosineCorrectionAngle.ToString("D4") + ";" +
            this.minimumCutoffSpeed.ToString("D4") +
            "\r\n";
        }

        #region Properties

        /// <summary>
        /// Each property only forwards to its field. The attributes set the label and group shown
        /// in a property grid, and Repaint asks the grid to redraw after an edit.
        /// </summary>
        [DisplayName("AGC Gain Treshold High")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public byte AgcGainThld_H
        {
            get { return agcGainThld_H; }
            set { agcGainThld_H = value; }
        }
        [DisplayName("AGC Gain Treshold Low")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public byte AgcGainThld_L
        {
            get { return agcGainThld_L; }
            set { agcGainThld_L = value; }
        }
        [DisplayName("Radar LPF Cut")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public byte RadarLPF_CUT
        {
            get { return radarLPF_CUT; }
            set { radarLPF_CUT = value; }
        }
        [DisplayName("Noise Treshold")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint NoiseTHLD
        {
            get { return noiseTHLD; }
            set { noiseTHLD = value; }
        }
        [DisplayName("Target Speed dQ")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public float TargetSpeed_dQ
        {
            get { return targetSpeed_dQ; }
            set { targetSpeed_dQ = value; }
        }
        [DisplayName("Target Level dQ")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public float TargetLevel_dQ
        {
            get { return targetLevel_dQ; }
            set { targetLevel_dQ = value; }
        }
        [DisplayName("Target Max Weight")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetMaxWeight
        {
            get { return targetMaxWeight; }
            set { targetMaxWeight = value; }
        }
        [DisplayName("Target Min Valid Det")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetMinValidDet
        {
            get { return targetMinValidDet; }
            set { targetMinValidDet = value; }
        }
        [DisplayName("Target Max Missing")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetMaxMissing
        {
            get { return targetMaxMissing; }
            set { targetMaxMissing = value; }
        }
        [DisplayName("Target Time Limit")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetTimeLimit
        {
            get { return targetTimeLimit; }
            set { targetTimeLimit = value; }
        }
        [DisplayName("Target Max Time")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetMaxTime
        {
            get { return targetMaxTime; }
            set { targetMaxTime = value; }
        }
        [DisplayName("Target Speed Avg")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint TargetSpeedAvg
        {
            get { return targetSpeedAvg; }
            set { targetSpeedAvg = value; }
        }
        [DisplayName("Cosine Correction Angle")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint CosineCorrectionAngle
        {
            get { return cosineCorrectionAngle; }
            set { cosineCorrectionAngle = value; }
        }
          [DisplayName("ASCII-V Min. Speed")]
        [Category("Settings")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public uint MinimumCutoffSpeed
        {
            get { return minimumCutoffSpeed; }
            set { minimumCutoffSpeed = value; }
        }
        #endregion
    }
}
