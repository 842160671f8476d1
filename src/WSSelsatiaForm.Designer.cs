namespace ElraRix.Plugin
{
    partial class WSSelsatiaForm
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.selsatiaBrowser = new System.Windows.Forms.WebBrowser();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // selsatiaBrowser
            // 
            this.selsatiaBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selsatiaBrowser.Location = new System.Drawing.Point(0, 0);
            this.selsatiaBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.selsatiaBrowser.Name = "selsatiaBrowser";
            this.selsatiaBrowser.Size = new System.Drawing.Size(996, 516);
            this.selsatiaBrowser.TabIndex = 0;
            this.selsatiaBrowser.Url = new System.Uri("http://katalog.selsatia.example/de_DE/dir.html?id=3", System.UriKind.Absolute);
            this.selsatiaBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.selsatiaBrowser_Navigated);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(708, 522);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(133, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Übernehmen";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(847, 522);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(133, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Abbrechen";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // WSSelsatiaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(996, 549);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.selsatiaBrowser);
            this.Name = "WSSelsatiaForm";
            this.Load += new System.EventHandler(this.WSSelsatiaForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser selsatiaBrowser;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;

    }
}
