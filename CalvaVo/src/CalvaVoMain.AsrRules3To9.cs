/*
 * Seven combo-box handlers turn the user's choice for rules 3 through 9 into a number and send it
 * as a command. Each handler returns at once while handlersEnabled is false. Otherwise it maps the
 * selected index to a value and builds a command from fq.cqa output, the matching
 * CurrentData.ASRRuleN field and that value. It awaits ExecuteCommandAsync and then shows the
 * notification panel.
 */
using System;
using System.Windows.Forms;
using CyberLock.API;
using System.Security.Cryptography;
using System.Media;
using Microsoft.Win32;

namespace CalvaVo
{
    internal partial class CalvaVoMain : System.Windows.Forms.Form
    {
        private async void AsrRule3Changed(object sender, EventArgs e)
        {
            // The guard stops the handler from sending a command when a selection change happens
            // while handlersEnabled is false; all seven handlers share this flag.
            if (!handlersEnabled)
            {
                return;
            }
            // Index 0, -1 when nothing is selected, and any index above 3 all fall through to 0;
            // index 3 maps to 6, so the sent value is not always the index itself.
            int num = 0;
            switch (cmbAsrRule3.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            // The command text is prefix, then rule field, then separator, then value; for
            // example, selecting index 3 puts 6 at the end.
            await ExecuteCommandAsync(fq.cqa("\u55c1\u55c2\u5fb1\u5fb0\u55d5\u5495=", 7) + CurrentData.ASRRule3 + fq.cqa("\u62f2\u1822=", 2) + num, 0);
            // The panel is shown only after the awaited command finishes without throwing; as an
            // async void handler, any exception is not returned to the event raiser.
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule4Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            // Unlike the other six rules, rule 4 has no case 3, so index 3 or higher sends 0 here.
            switch (cmbAsrRule4.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
            }
            await ExecuteCommandAsync(fq.cqa("\u3e2d\u3e2c\u247a\u0039\u2032\u08b9\u00eb=", 4) + CurrentData.ASRRule4 + fq.cqa("\u0ac9\u07f3\u2411=", 5) + num, 0);
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule5Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            // Same mapping as rule 3: index 1 sends 1, index 2 sends 2, index 3 sends 6.
            switch (cmbAsrRule5.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            await ExecuteCommandAsync(fq.cqa("\u383f\u383e\u41b8\u41ba\u383f=", 8) + CurrentData.ASRRule5 + fq.cqa("\u415e\u414d\u0603=", 5) + num, 0);
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule6Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            switch (cmbAsrRule6.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            // The rule 6 field sits between the two fq.cqa pieces, so an empty field leaves prefix
            // and separator adjacent.
            await ExecuteCommandAsync(fq.cqa("\u3e31\u08c1\u08c0\u57cf\u57cf\u3e31=", 7) + CurrentData.ASRRule6 + fq.cqa("\u37d3\u081b=", 3) + num, 0);
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule7Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            switch (cmbAsrRule7.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            // The separator call passes 0 as its second argument, where the other handlers pass 2
            // to 8.
            await ExecuteCommandAsync(fq.cqa("\u382f\u382e\u41df\u41db\u3817=", 6) + CurrentData.ASRRule7 + fq.cqa("\u0000\u0a31=", 0) + num, 0);
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule8Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            switch (cmbAsrRule8.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            // The second argument 0 to ExecuteCommandAsync matches every other handler.
            await ExecuteCommandAsync(fq.cqa("\u3820\u3821\u41d2\u41d0\u3841=", 6) + CurrentData.ASRRule8 + fq.cqa("\u45d0\u480c\u455b=", 4) + num, 0);
            SetNotificationPanelVisible(true);
        }

        private async void AsrRule9Changed(object sender, EventArgs e)
        {
            if (!handlersEnabled)
            {
                return;
            }
            int num = 0;
            switch (cmbAsrRule9.SelectedIndex)
            {
                case 1:
                    num = 1;
                    break;
                case 2:
                    num = 2;
                    break;
                case 3:
                    num = 6;
                    break;
            }
            // Rule 9 follows the same build-then-await order as the others, so the panel waits for
            // this command too.
            await ExecuteCommandAsync(fq.cqa("\u3d11\u055a\u0558\u429f\u429e\u3d11=", 8) + CurrentData.ASRRule9 + fq.cqa("\u038b\u09a1=", 3) + num, 0);
            SetNotificationPanelVisible(true);
        }
    }
}
