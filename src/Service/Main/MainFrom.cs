/*
 * Main operator window. Each button click forwards to one method of the shared control object,
 * passing the text of the matching input box where one is needed. It then writes the operation
 * name and the returned value into the status label. Start runs behind a progress window, and
 * closing the window also ends work.
 */
using System;
using System.Windows.Forms;

namespace PTLSystems.Service.Main
{
    public partial class MainFrom : Form
    {
        /// <summary>
        /// Every handler uses this one instance, so anything it keeps lasts between clicks for the
        /// life of the form.
        /// </summary>
        public Control control = new Control();

        public MainFrom()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the result with string concatenation, so a bool shows as True or False. For
        /// example, ShowResult("启动", true) gives "启动：True".
        /// </summary>
        private void ShowResult(string operation, object result)
        {
            lblstate.Text = operation + "：" + result;
        }

        private void btnstart_Click(object sender, EventArgs e)
        {
            PGFrom pgfrom = new PGFrom();
            pgfrom.Show(this);
            pgfrom.SetNotifyInfo(0, "正在启动...");
            // The progress window is shown first, and DoEvents lets it paint before StartWork runs
            // on the UI thread and blocks it.
            Application.DoEvents();
            bool result = control.StartWork();
            pgfrom.SetNotifyInfo(100, "启动完成");
            pgfrom.Close();
            ShowResult("启动", result);
        }

        private void btnbegan_Click(object sender, EventArgs e)
        {
            ShowResult("开始工作", control.BeganWork(txtmatchid.Text));
        }

        private void btncheck_Click(object sender, EventArgs e)
        {
            ShowResult("一次性检测", control.CheckLigth());
        }

        private void btncheckone_Click(object sender, EventArgs e)
        {
            ShowResult("逐一检测", control.CheckLightOneByOne());
        }

        private void btnclear_Click(object sender, EventArgs e)
        {
            ShowResult("清除", control.ClearLight());
        }

        private void btnagain_Click(object sender, EventArgs e)
        {
            // The label shows 完成 once the call returns, without checking any outcome.
            control.ShowAgainLight(txtarea.Text, txtblock.Text);
            ShowResult("重新亮灯", "完成");
        }

        private void btnfinish_Click(object sender, EventArgs e)
        {
            control.MatchidFinish(txtmatchid.Text);
            ShowResult("批次完成", "完成");
        }

        private void btnblock_Click(object sender, EventArgs e)
        {
            ShowResult("通道模式", control.ChangBlock(txttype.Text));
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            ShowResult("关闭", control.CloseWork());
        }

        private void btnend_Click(object sender, EventArgs e)
        {
            ShowResult("结束", control.EndWork());
        }

        /// <summary>
        /// Runs on every close, including after 结束 has already called EndWork; its result is not
        /// read here.
        /// </summary>
        private void MainFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            control.EndWork();
        }
    }
}
