/*
 * Turns selection changes on seven ASR rule combo boxes into numeric states and sends each one
 * through ExecuteCommandAsync. Each handler runs only while handlersEnabled is true and maps the
 * selected index with its own switch. It then builds a command string from two fq.cqa results
 * around the rule's CurrentData value, appends the state, awaits the command and shows the
 * notification panel. Rules 1 and 12 map indices 0 to 2, while rules 2 and 13 to 16 also map index
 * 3 to state 6.
 */
using System;
using System.Security.Cryptography;
using System.Security.Policy;
using System.ServiceModel;
using System.Windows.Forms;

namespace CalvaVo
{
    internal partial class CalvaVoMain : Form
    {
        /// <summary>
        /// Handler for cmbAsrRule1; because it is async void, the UI thread stays free while the
        /// command is awaited.
        /// </summary>
        private async void AsrRule1Changed(object sender, EventArgs e)
        {
            // While handlersEnabled is false the selection change is ignored and no command is
            // sent.
            if (handlersEnabled)
            {
                // State defaults to 0, so an index outside the listed cases, such as -1 when
                // nothing is selected, sends 0.
                int state = 0;
                // Indices 0, 1 and 2 pass through unchanged as states 0, 1 and 2.
                switch (cmbAsrRule1.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                }
                // Each handler passes its own pair of fq.cqa arguments, here 2 then 1; for
                // example, index 2 appends "2" after CurrentData.ASRRule1.
                await ExecuteCommandAsync($"{fq.cqa("", 2)}{CurrentData.ASRRule1}{fq.cqa("", 1)}{state.ToString()}", 0);
                // The panel is shown only after the awaited command returns, so if
                // ExecuteCommandAsync throws, this line is skipped.
                SetNotificationPanelVisible(true);
            }
        }

        /// <summary>
        /// Handler for cmbAsrRule12 with the three-case mapping, so an index of 3 or higher sends
        /// state 0.
        /// </summary>
        private async void AsrRule12Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule12.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                }
                // The fq.cqa arguments 8 and 7 surround CurrentData.ASRRule12.
                await ExecuteCommandAsync($"{fq.cqa("", 8)}{CurrentData.ASRRule12}{fq.cqa("", 7)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }


        /// <summary>
        /// Handler for cmbAsrRule13, which adds a fourth option to the three shared with rules 1
        /// and 12.
        /// </summary>
        private async void AsrRule13Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule13.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                    case 3:
                        // Index 3 does not pass through: it maps to state 6, so selecting the
                        // fourth entry sends "6" and states 3 to 5 are never sent.
                        state = 6;
                        break;
                }
                // The fq.cqa arguments 3 and 1 surround CurrentData.ASRRule13.
                await ExecuteCommandAsync($"{fq.cqa("", 3)}{CurrentData.ASRRule13}{fq.cqa("", 1)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }


        /// <summary>
        /// Handler for cmbAsrRule14, using the same four-case mapping as rule 13.
        /// </summary>
        private async void AsrRule14Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule14.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                    case 3:
                        state = 6;
                        break;
                }
                // The fq.cqa arguments 6 and 3 surround CurrentData.ASRRule14.
                await ExecuteCommandAsync($"{fq.cqa("", 6)}{CurrentData.ASRRule14}{fq.cqa("", 3)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }


        /// <summary>
        /// Handler for cmbAsrRule15, with the four-case mapping of rule 13.
        /// </summary>
        private async void AsrRule15Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule15.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                    case 3:
                        state = 6;
                        break;
                }
                // The fq.cqa arguments 4 and 8 surround CurrentData.ASRRule15.
                await ExecuteCommandAsync($"{fq.cqa("", 4)}{CurrentData.ASRRule15}{fq.cqa("", 8)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }


        /// <summary>
        /// Handler for cmbAsrRule16, with the four-case mapping of rule 13.
        /// </summary>
        private async void AsrRule16Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule16.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                    case 3:
                        state = 6;
                        break;
                }
                // The first argument 8 matches rule 12's, but the second argument 6 differs, so
                // the two commands are built differently.
                await ExecuteCommandAsync($"{fq.cqa("", 8)}{CurrentData.ASRRule16}{fq.cqa("", 6)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }

        /// <summary>
        /// Handler for cmbAsrRule2, which uses the four-case mapping of rules 13 to 16 rather than
        /// the three-case mapping of rule 1.
        /// </summary>
        private async void AsrRule2Changed(object sender, EventArgs e)
        {
            if (handlersEnabled)
            {
                int state = 0;
                switch (cmbAsrRule2.SelectedIndex)
                {
                    case 0:
                        state = 0;
                        break;
                    case 1:
                        state = 1;
                        break;
                    case 2:
                        state = 2;
                        break;
                    case 3:
                        state = 6;
                        break;
                }
                // The fq.cqa arguments 6 and 1 surround CurrentData.ASRRule2, and the second
                // argument 1 is the same as for rules 1 and 13.
                await ExecuteCommandAsync($"{fq.cqa("", 6)}{CurrentData.ASRRule2}{fq.cqa("", 1)}{state.ToString()}", 0);
                SetNotificationPanelVisible(true);
            }
        }
    }
}
