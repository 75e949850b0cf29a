using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Windows.Forms;
using IxtaVik;
using Newtonsoft.Json.Linq;
using PelriDor;

namespace AlmeDex
{
    /// <summary>
    /// Holt mit Benutzername und Passwort ein Zugriffstoken der REST-Schnittstelle (POST auf die Token-Adresse,
    /// grant_type=password) und zeigt es zum Kopieren an.
    /// </summary>
    public class TzFormGetToken : TzForm
    {
        #region Fields

        private readonly string url;
        private TextBox tb_Login;
        private TextBox tb_Password;
        private TextBox tb_Token;
        private Button btn_Get;

        #endregion
        #region C'tors

        public TzFormGetToken(string url) : base(false, true)
        {
            this.url = url;
            InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            Text = TzLocalization.CreateText(284300, "Get token");
            ClientSize = new Size(420, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Controls.Add(new Label { Text = "Login", Location = new Point(10, 14), AutoSize = true });
            tb_Login = new TextBox { Location = new Point(110, 10), Width = 300 };
            Controls.Add(tb_Login);
            Controls.Add(new Label { Text = "Password", Location = new Point(10, 44), AutoSize = true });
            tb_Password = new TextBox { Location = new Point(110, 40), Width = 300, UseSystemPasswordChar = true };
            Controls.Add(tb_Password);
            btn_Get = new Button { Text = "Get token", Location = new Point(110, 70), Width = 120 };
            btn_Get.Click += btn_Get_Click;
            Controls.Add(btn_Get);
            tb_Token = new TextBox { Location = new Point(10, 104), Size = new Size(400, 86), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            Controls.Add(tb_Token);
        }

        #endregion
        #region Handlers

        private async void btn_Get_Click(object sender, EventArgs e)
        {
            btn_Get.Enabled = false;
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        { "grant_type", "password" },
                        { "username", tb_Login.Text },
                        { "password", tb_Password.Text }
                    });
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    string body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        tb_Token.Text = ((int)response.StatusCode) + " " + response.ReasonPhrase + Environment.NewLine + body;
                        return;
                    }
                    JToken token = JObject.Parse(body)["access_token"];
                    tb_Token.Text = token == null ? body : token.ToString();
                }
            }
            catch (Exception ex)
            {
                tb_Token.Text = ex.Message;
            }
            finally
            {
                btn_Get.Enabled = true;
            }
        }

        #endregion
    }
}
