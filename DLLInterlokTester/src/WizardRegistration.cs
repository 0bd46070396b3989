/*
 * Shows a wizard page that collects a user's registration details and sends them to a web service
 * to create an account. During Load, each top-level control whose Tag parses to 100 is added to
 * mandatoryFields, and the first one's background color is kept in originalBackColor. The
 * LostFocus handler and the Validate click handler both use that color to clear the red error
 * highlight. Validate checks the form, builds a positional string array and passes it with the
 * product serial number to WSClient.Client.CreateAccount. The page then raises OnAccountCreated,
 * or OnCancel when the cancel button is used.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using DAMControls;
using DLLInterlokTester.Properties;
using ActivationWrapper;
using System.Drawing;

namespace DLLInterlokTester
{
	public class WizardRegistration : WizardPageBase
	{
		#region Designer code
		private DAMLabel damLabelWelcome;
		private DAMLabel damLabel1;
		private DAMEditBox damEditBoxCompanyName;
		private DAMEditBox damEditBoxTitle;
		private DAMLabel damLabel2;
		private DAMLabel damLabel3;
		private DAMRadioButton genderRadioButtonMale;
		private DAMRadioButton genderRadioButtonFemale;
		private DAMEditBox damEditBoxFirstName;
		private DAMLabel damLabel4;
		private DAMEditBox damEditBoxLastName;
		private DAMLabel damLabel5;
		private DAMEditBox damEditBoxAddress;
		private DAMLabel damLabel6;
		private DAMEditBox damEditBoxPostCode;
		private DAMLabel damLabel7;
		private DAMEditBox damEditBoxTown;
		private DAMLabel damLabel8;
		private DAMEditBox damEditBoxState;
		private DAMLabel damLabel9;
		private DAMLabel damLabel10;
		private DAMListBox damListBoxCountries;
		private DAMEditBox damEditBoxEMail;
		private DAMLabel damLabel11;
		private DAMEditBox damEditBoxEmailPlus;
		private DAMLabel damLabel12;
		private DAMEditBox damEditBoxPassword;
		private DAMLabel damLabel13;
		private DAMEditBox damEditBoxPasswordPlus;
		private DAMLabel damLabel14;
		private DAMEditBox damEditBoxResellerName;
		private DAMLabel damLabel15;
		private DAMEditBox damEditBoxResellerTown;
		private DAMLabel damLabel16;
		private DAMRadioButton damPhotoAmateur;
		private DAMRadioButton damPhotoProfessional;
		private DAMLabel damLabel17;
		private DAMRadioButton damRadioButtonMostRAW;
		private DAMRadioButton damRadioButtonOnlyRAW;
		private DAMLabel damLabel18;
		private DAMRadioButton damRadioButtonMostJPEG;
		private DAMRadioButton damRadioButtonOnlyJPEG;
		private DAMLabel damLabel19;
		private DAMButton damButton1;
		private DAMButton damButtonValidate;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Tag value "100" set here on edit boxes is what Load uses to treat a field as
		/// mandatory; controls left without a Tag, or placed inside the panels, are never checked
		/// for blanks.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardRegistration));
			this.damLabelWelcome = new DAMControls.DAMLabel();
			this.damLabel1 = new DAMControls.DAMLabel();
			this.damEditBoxCompanyName = new DAMControls.DAMEditBox();
			this.damEditBoxTitle = new DAMControls.DAMEditBox();
			this.damLabel2 = new DAMControls.DAMLabel();
			this.damLabel3 = new DAMControls.DAMLabel();
			this.genderRadioButtonMale = new DAMControls.DAMRadioButton();
			this.genderRadioButtonFemale = new DAMControls.DAMRadioButton();
			this.damEditBoxFirstName = new DAMControls.DAMEditBox();
			this.damLabel4 = new DAMControls.DAMLabel();
			this.damEditBoxLastName = new DAMControls.DAMEditBox();
			this.damLabel5 = new DAMControls.DAMLabel();
			this.damEditBoxAddress = new DAMControls.DAMEditBox();
			this.damLabel6 = new DAMControls.DAMLabel();
			this.damEditBoxPostCode = new DAMControls.DAMEditBox();
			this.damLabel7 = new DAMControls.DAMLabel();
			this.damEditBoxTown = new DAMControls.DAMEditBox();
			this.damLabel8 = new DAMControls.DAMLabel();
			this.damEditBoxState = new DAMControls.DAMEditBox();
			this.damLabel9 = new DAMControls.DAMLabel();
			this.damLabel10 = new DAMControls.DAMLabel();
			this.damListBoxCountries = new DAMControls.DAMListBox();
			this.damEditBoxEMail = new DAMControls.DAMEditBox();
			this.damLabel11 = new DAMControls.DAMLabel();
			this.damEditBoxEmailPlus = new DAMControls.DAMEditBox();
			this.damLabel12 = new DAMControls.DAMLabel();
			this.damEditBoxPassword = new DAMControls.DAMEditBox();
			this.damLabel13 = new DAMControls.DAMLabel();
			this.damEditBoxPasswordPlus = new DAMControls.DAMEditBox();
			this.damLabel14 = new DAMControls.DAMLabel();
			this.damEditBoxResellerName = new DAMControls.DAMEditBox();
			this.damLabel15 = new DAMControls.DAMLabel();
			this.damEditBoxResellerTown = new DAMControls.DAMEditBox();
			this.damLabel16 = new DAMControls.DAMLabel();
			this.damPhotoAmateur = new DAMControls.DAMRadioButton();
			this.damPhotoProfessional = new DAMControls.DAMRadioButton();
			this.damLabel17 = new DAMControls.DAMLabel();
			this.damRadioButtonMostRAW = new DAMControls.DAMRadioButton();
			this.damRadioButtonOnlyRAW = new DAMControls.DAMRadioButton();
			this.damLabel18 = new DAMControls.DAMLabel();
			this.damRadioButtonMostJPEG = new DAMControls.DAMRadioButton();
			this.damRadioButtonOnlyJPEG = new DAMControls.DAMRadioButton();
			this.damLabel19 = new DAMControls.DAMLabel();
			this.damButton1 = new DAMControls.DAMButton();
			this.damButtonValidate = new DAMControls.DAMButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// damLabelWelcome
			// 
			this.damLabelWelcome.AccessibleDescription = null;
			this.damLabelWelcome.AccessibleName = null;
			resources.ApplyResources(this.damLabelWelcome, "damLabelWelcome");
			this.damLabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.damLabelWelcome.Font = null;
			this.damLabelWelcome.ForeColor = System.Drawing.Color.White;
			this.damLabelWelcome.Name = "damLabelWelcome";
			// 
			// damLabel1
			// 
			this.damLabel1.AccessibleDescription = null;
			this.damLabel1.AccessibleName = null;
			resources.ApplyResources(this.damLabel1, "damLabel1");
			this.damLabel1.BackColor = System.Drawing.Color.Transparent;
			this.damLabel1.Font = null;
			this.damLabel1.ForeColor = System.Drawing.Color.White;
			this.damLabel1.Name = "damLabel1";
			// 
			// damEditBoxCompanyName
			// 
			this.damEditBoxCompanyName.AccessibleDescription = null;
			this.damEditBoxCompanyName.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxCompanyName, "damEditBoxCompanyName");
			this.damEditBoxCompanyName.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxCompanyName.BackgroundImage = null;
			this.damEditBoxCompanyName.Font = null;
			this.damEditBoxCompanyName.ForeColor = System.Drawing.Color.White;
			this.damEditBoxCompanyName.Name = "damEditBoxCompanyName";
			// 
			// damEditBoxTitle
			// 
			this.damEditBoxTitle.AccessibleDescription = null;
			this.damEditBoxTitle.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxTitle, "damEditBoxTitle");
			this.damEditBoxTitle.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxTitle.BackgroundImage = null;
			this.damEditBoxTitle.Font = null;
			this.damEditBoxTitle.ForeColor = System.Drawing.Color.White;
			this.damEditBoxTitle.Name = "damEditBoxTitle";
			// 
			// damLabel2
			// 
			this.damLabel2.AccessibleDescription = null;
			this.damLabel2.AccessibleName = null;
			resources.ApplyResources(this.damLabel2, "damLabel2");
			this.damLabel2.BackColor = System.Drawing.Color.Transparent;
			this.damLabel2.Font = null;
			this.damLabel2.ForeColor = System.Drawing.Color.White;
			this.damLabel2.Name = "damLabel2";
			// 
			// damLabel3
			// 
			this.damLabel3.AccessibleDescription = null;
			this.damLabel3.AccessibleName = null;
			resources.ApplyResources(this.damLabel3, "damLabel3");
			this.damLabel3.BackColor = System.Drawing.Color.Transparent;
			this.damLabel3.Font = null;
			this.damLabel3.ForeColor = System.Drawing.Color.White;
			this.damLabel3.Name = "damLabel3";
			// 
			// genderRadioButtonMale
			// 
			this.genderRadioButtonMale.AccessibleDescription = null;
			this.genderRadioButtonMale.AccessibleName = null;
			resources.ApplyResources(this.genderRadioButtonMale, "genderRadioButtonMale");
			this.genderRadioButtonMale.BackgroundImage = null;
			this.genderRadioButtonMale.Checked = true;
			this.genderRadioButtonMale.Font = null;
			this.genderRadioButtonMale.ForeColor = System.Drawing.Color.White;
			this.genderRadioButtonMale.Name = "genderRadioButtonMale";
			this.genderRadioButtonMale.TabStop = true;
			this.genderRadioButtonMale.UseVisualStyleBackColor = true;
			// 
			// genderRadioButtonFemale
			// 
			this.genderRadioButtonFemale.AccessibleDescription = null;
			this.genderRadioButtonFemale.AccessibleName = null;
			resources.ApplyResources(this.genderRadioButtonFemale, "genderRadioButtonFemale");
			this.genderRadioButtonFemale.BackgroundImage = null;
			this.genderRadioButtonFemale.Font = null;
			this.genderRadioButtonFemale.ForeColor = System.Drawing.Color.White;
			this.genderRadioButtonFemale.Name = "genderRadioButtonFemale";
			this.genderRadioButtonFemale.UseVisualStyleBackColor = true;
			// 
			// damEditBoxFirstName
			// 
			this.damEditBoxFirstName.AccessibleDescription = null;
			this.damEditBoxFirstName.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxFirstName, "damEditBoxFirstName");
			this.damEditBoxFirstName.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxFirstName.BackgroundImage = null;
			this.damEditBoxFirstName.Font = null;
			this.damEditBoxFirstName.ForeColor = System.Drawing.Color.White;
			this.damEditBoxFirstName.Name = "damEditBoxFirstName";
			this.damEditBoxFirstName.Tag = "100";
			// 
			// damLabel4
			// 
			this.damLabel4.AccessibleDescription = null;
			this.damLabel4.AccessibleName = null;
			resources.ApplyResources(this.damLabel4, "damLabel4");
			this.damLabel4.BackColor = System.Drawing.Color.Transparent;
			this.damLabel4.Font = null;
			this.damLabel4.ForeColor = System.Drawing.Color.White;
			this.damLabel4.Name = "damLabel4";
			// 
			// damEditBoxLastName
			// 
			this.damEditBoxLastName.AccessibleDescription = null;
			this.damEditBoxLastName.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxLastName, "damEditBoxLastName");
			this.damEditBoxLastName.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxLastName.BackgroundImage = null;
			this.damEditBoxLastName.Font = null;
			this.damEditBoxLastName.ForeColor = System.Drawing.Color.White;
			this.damEditBoxLastName.Name = "damEditBoxLastName";
			this.damEditBoxLastName.Tag = "100";
			// 
			// damLabel5
			// 
			this.damLabel5.AccessibleDescription = null;
			this.damLabel5.AccessibleName = null;
			resources.ApplyResources(this.damLabel5, "damLabel5");
			this.damLabel5.BackColor = System.Drawing.Color.Transparent;
			this.damLabel5.Font = null;
			this.damLabel5.ForeColor = System.Drawing.Color.White;
			this.damLabel5.Name = "damLabel5";
			// 
			// damEditBoxAddress
			// 
			this.damEditBoxAddress.AccessibleDescription = null;
			this.damEditBoxAddress.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxAddress, "damEditBoxAddress");
			this.damEditBoxAddress.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxAddress.BackgroundImage = null;
			this.damEditBoxAddress.Font = null;
			this.damEditBoxAddress.ForeColor = System.Drawing.Color.White;
			this.damEditBoxAddress.Name = "damEditBoxAddress";
			// 
			// damLabel6
			// 
			this.damLabel6.AccessibleDescription = null;
			this.damLabel6.AccessibleName = null;
			resources.ApplyResources(this.damLabel6, "damLabel6");
			this.damLabel6.BackColor = System.Drawing.Color.Transparent;
			this.damLabel6.Font = null;
			this.damLabel6.ForeColor = System.Drawing.Color.White;
			this.damLabel6.Name = "damLabel6";
			// 
			// damEditBoxPostCode
			// 
			this.damEditBoxPostCode.AccessibleDescription = null;
			this.damEditBoxPostCode.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxPostCode, "damEditBoxPostCode");
			this.damEditBoxPostCode.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxPostCode.BackgroundImage = null;
			this.damEditBoxPostCode.Font = null;
			this.damEditBoxPostCode.ForeColor = System.Drawing.Color.White;
			this.damEditBoxPostCode.Name = "damEditBoxPostCode";
			this.damEditBoxPostCode.Tag = "100";
			// 
			// damLabel7
			// 
			this.damLabel7.AccessibleDescription = null;
			this.damLabel7.AccessibleName = null;
			resources.ApplyResources(this.damLabel7, "damLabel7");
			this.damLabel7.BackColor = System.Drawing.Color.Transparent;
			this.damLabel7.Font = null;
			this.damLabel7.ForeColor = System.Drawing.Color.White;
			this.damLabel7.Name = "damLabel7";
			// 
			// damEditBoxTown
			// 
			this.damEditBoxTown.AccessibleDescription = null;
			this.damEditBoxTown.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxTown, "damEditBoxTown");
			this.damEditBoxTown.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxTown.BackgroundImage = null;
			this.damEditBoxTown.Font = null;
			this.damEditBoxTown.ForeColor = System.Drawing.Color.White;
			this.damEditBoxTown.Name = "damEditBoxTown";
			// 
			// damLabel8
			// 
			this.damLabel8.AccessibleDescription = null;
			this.damLabel8.AccessibleName = null;
			resources.ApplyResources(this.damLabel8, "damLabel8");
			this.damLabel8.BackColor = System.Drawing.Color.Transparent;
			this.damLabel8.Font = null;
			this.damLabel8.ForeColor = System.Drawing.Color.White;
			this.damLabel8.Name = "damLabel8";
			// 
			// damEditBoxState
			// 
			this.damEditBoxState.AccessibleDescription = null;
			this.damEditBoxState.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxState, "damEditBoxState");
			this.damEditBoxState.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxState.BackgroundImage = null;
			this.damEditBoxState.Font = null;
			this.damEditBoxState.ForeColor = System.Drawing.Color.White;
			this.damEditBoxState.Name = "damEditBoxState";
			// 
			// damLabel9
			// 
			this.damLabel9.AccessibleDescription = null;
			this.damLabel9.AccessibleName = null;
			resources.ApplyResources(this.damLabel9, "damLabel9");
			this.damLabel9.BackColor = System.Drawing.Color.Transparent;
			this.damLabel9.Font = null;
			this.damLabel9.ForeColor = System.Drawing.Color.White;
			this.damLabel9.Name = "damLabel9";
			// 
			// damLabel10
			// 
			this.damLabel10.AccessibleDescription = null;
			this.damLabel10.AccessibleName = null;
			resources.ApplyResources(this.damLabel10, "damLabel10");
			this.damLabel10.BackColor = System.Drawing.Color.Transparent;
			this.damLabel10.Font = null;
			this.damLabel10.ForeColor = System.Drawing.Color.White;
			this.damLabel10.Name = "damLabel10";
			// 
			// damListBoxCountries
			// 
			this.damListBoxCountries.AccessibleDescription = null;
			this.damListBoxCountries.AccessibleName = null;
			resources.ApplyResources(this.damListBoxCountries, "damListBoxCountries");
			this.damListBoxCountries.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damListBoxCountries.BackgroundImage = null;
			this.damListBoxCountries.Font = null;
			this.damListBoxCountries.ForeColor = System.Drawing.Color.White;
			this.damListBoxCountries.FormattingEnabled = true;
			this.damListBoxCountries.Items.AddRange(new object[] {
				resources.GetString("damListBoxCountries.Items"),
				resources.GetString("damListBoxCountries.Items1"),
				resources.GetString("damListBoxCountries.Items2"),
				resources.GetString("damListBoxCountries.Items3"),
				resources.GetString("damListBoxCountries.Items4"),
				resources.GetString("damListBoxCountries.Items5")});
			this.damListBoxCountries.Name = "damListBoxCountries";
			this.damListBoxCountries.Tag = "";
			// 
			// damEditBoxEMail
			// 
			this.damEditBoxEMail.AccessibleDescription = null;
			this.damEditBoxEMail.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxEMail, "damEditBoxEMail");
			this.damEditBoxEMail.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxEMail.BackgroundImage = null;
			this.damEditBoxEMail.Font = null;
			this.damEditBoxEMail.ForeColor = System.Drawing.Color.White;
			this.damEditBoxEMail.Name = "damEditBoxEMail";
			this.damEditBoxEMail.Tag = "100";
			// 
			// damLabel11
			// 
			this.damLabel11.AccessibleDescription = null;
			this.damLabel11.AccessibleName = null;
			resources.ApplyResources(this.damLabel11, "damLabel11");
			this.damLabel11.BackColor = System.Drawing.Color.Transparent;
			this.damLabel11.Font = null;
			this.damLabel11.ForeColor = System.Drawing.Color.White;
			this.damLabel11.Name = "damLabel11";
			// 
			// damEditBoxEmailPlus
			// 
			this.damEditBoxEmailPlus.AccessibleDescription = null;
			this.damEditBoxEmailPlus.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxEmailPlus, "damEditBoxEmailPlus");
			this.damEditBoxEmailPlus.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxEmailPlus.BackgroundImage = null;
			this.damEditBoxEmailPlus.Font = null;
			this.damEditBoxEmailPlus.ForeColor = System.Drawing.Color.White;
			this.damEditBoxEmailPlus.Name = "damEditBoxEmailPlus";
			this.damEditBoxEmailPlus.Tag = "100";
			// 
			// damLabel12
			// 
			this.damLabel12.AccessibleDescription = null;
			this.damLabel12.AccessibleName = null;
			resources.ApplyResources(this.damLabel12, "damLabel12");
			this.damLabel12.BackColor = System.Drawing.Color.Transparent;
			this.damLabel12.Font = null;
			this.damLabel12.ForeColor = System.Drawing.Color.White;
			this.damLabel12.Name = "damLabel12";
			// 
			// damEditBoxPassword
			// 
			this.damEditBoxPassword.AccessibleDescription = null;
			this.damEditBoxPassword.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxPassword, "damEditBoxPassword");
			this.damEditBoxPassword.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxPassword.BackgroundImage = null;
			this.damEditBoxPassword.Font = null;
			this.damEditBoxPassword.ForeColor = System.Drawing.Color.White;
			this.damEditBoxPassword.Name = "damEditBoxPassword";
			this.damEditBoxPassword.Tag = "100";
			// 
			// damLabel13
			// 
			this.damLabel13.AccessibleDescription = null;
			this.damLabel13.AccessibleName = null;
			resources.ApplyResources(this.damLabel13, "damLabel13");
			this.damLabel13.BackColor = System.Drawing.Color.Transparent;
			this.damLabel13.Font = null;
			this.damLabel13.ForeColor = System.Drawing.Color.White;
			this.damLabel13.Name = "damLabel13";
			// 
			// damEditBoxPasswordPlus
			// 
			this.damEditBoxPasswordPlus.AccessibleDescription = null;
			this.damEditBoxPasswordPlus.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxPasswordPlus, "damEditBoxPasswordPlus");
			this.damEditBoxPasswordPlus.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxPasswordPlus.BackgroundImage = null;
			this.damEditBoxPasswordPlus.Font = null;
			this.damEditBoxPasswordPlus.ForeColor = System.Drawing.Color.White;
			this.damEditBoxPasswordPlus.Name = "damEditBoxPasswordPlus";
			this.damEditBoxPasswordPlus.Tag = "100";
			// 
			// damLabel14
			// 
			this.damLabel14.AccessibleDescription = null;
			this.damLabel14.AccessibleName = null;
			resources.ApplyResources(this.damLabel14, "damLabel14");
			this.damLabel14.BackColor = System.Drawing.Color.Transparent;
			this.damLabel14.Font = null;
			this.damLabel14.ForeColor = System.Drawing.Color.White;
			this.damLabel14.Name = "damLabel14";
			// 
			// damEditBoxResellerName
			// 
			this.damEditBoxResellerName.AccessibleDescription = null;
			this.damEditBoxResellerName.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxResellerName, "damEditBoxResellerName");
			this.damEditBoxResellerName.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxResellerName.BackgroundImage = null;
			this.damEditBoxResellerName.Font = null;
			this.damEditBoxResellerName.ForeColor = System.Drawing.Color.White;
			this.damEditBoxResellerName.Name = "damEditBoxResellerName";
			this.damEditBoxResellerName.Tag = "100";
			// 
			// damLabel15
			// 
			this.damLabel15.AccessibleDescription = null;
			this.damLabel15.AccessibleName = null;
			resources.ApplyResources(this.damLabel15, "damLabel15");
			this.damLabel15.BackColor = System.Drawing.Color.Transparent;
			this.damLabel15.Font = null;
			this.damLabel15.ForeColor = System.Drawing.Color.White;
			this.damLabel15.Name = "damLabel15";
			// 
			// damEditBoxResellerTown
			// 
			this.damEditBoxResellerTown.AccessibleDescription = null;
			this.damEditBoxResellerTown.AccessibleName = null;
			resources.ApplyResources(this.damEditBoxResellerTown, "damEditBoxResellerTown");
			this.damEditBoxResellerTown.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.damEditBoxResellerTown.BackgroundImage = null;
			this.damEditBoxResellerTown.Font = null;
			this.damEditBoxResellerTown.ForeColor = System.Drawing.Color.White;
			this.damEditBoxResellerTown.Name = "damEditBoxResellerTown";
			// 
			// damLabel16
			// 
			this.damLabel16.AccessibleDescription = null;
			this.damLabel16.AccessibleName = null;
			resources.ApplyResources(this.damLabel16, "damLabel16");
			this.damLabel16.BackColor = System.Drawing.Color.Transparent;
			this.damLabel16.Font = null;
			this.damLabel16.ForeColor = System.Drawing.Color.White;
			this.damLabel16.Name = "damLabel16";
			// 
			// damPhotoAmateur
			// 
			this.damPhotoAmateur.AccessibleDescription = null;
			this.damPhotoAmateur.AccessibleName = null;
			resources.ApplyResources(this.damPhotoAmateur, "damPhotoAmateur");
			this.damPhotoAmateur.BackgroundImage = null;
			this.damPhotoAmateur.Font = null;
			this.damPhotoAmateur.ForeColor = System.Drawing.Color.White;
			this.damPhotoAmateur.Name = "damPhotoAmateur";
			this.damPhotoAmateur.UseVisualStyleBackColor = true;
			// 
			// damPhotoProfessional
			// 
			this.damPhotoProfessional.AccessibleDescription = null;
			this.damPhotoProfessional.AccessibleName = null;
			resources.ApplyResources(this.damPhotoProfessional, "damPhotoProfessional");
			this.damPhotoProfessional.BackgroundImage = null;
			this.damPhotoProfessional.Checked = true;
			this.damPhotoProfessional.Font = null;
			this.damPhotoProfessional.ForeColor = System.Drawing.Color.White;
			this.damPhotoProfessional.Name = "damPhotoProfessional";
			this.damPhotoProfessional.TabStop = true;
			this.damPhotoProfessional.UseVisualStyleBackColor = true;
			// 
			// damLabel17
			// 
			this.damLabel17.AccessibleDescription = null;
			this.damLabel17.AccessibleName = null;
			resources.ApplyResources(this.damLabel17, "damLabel17");
			this.damLabel17.BackColor = System.Drawing.Color.Transparent;
			this.damLabel17.Font = null;
			this.damLabel17.ForeColor = System.Drawing.Color.White;
			this.damLabel17.Name = "damLabel17";
			// 
			// damRadioButtonMostRAW
			// 
			this.damRadioButtonMostRAW.AccessibleDescription = null;
			this.damRadioButtonMostRAW.AccessibleName = null;
			resources.ApplyResources(this.damRadioButtonMostRAW, "damRadioButtonMostRAW");
			this.damRadioButtonMostRAW.BackgroundImage = null;
			this.damRadioButtonMostRAW.Font = null;
			this.damRadioButtonMostRAW.ForeColor = System.Drawing.Color.White;
			this.damRadioButtonMostRAW.Name = "damRadioButtonMostRAW";
			this.damRadioButtonMostRAW.UseVisualStyleBackColor = true;
			// 
			// damRadioButtonOnlyRAW
			// 
			this.damRadioButtonOnlyRAW.AccessibleDescription = null;
			this.damRadioButtonOnlyRAW.AccessibleName = null;
			resources.ApplyResources(this.damRadioButtonOnlyRAW, "damRadioButtonOnlyRAW");
			this.damRadioButtonOnlyRAW.BackgroundImage = null;
			this.damRadioButtonOnlyRAW.Checked = true;
			this.damRadioButtonOnlyRAW.Font = null;
			this.damRadioButtonOnlyRAW.ForeColor = System.Drawing.Color.White;
			this.damRadioButtonOnlyRAW.Name = "damRadioButtonOnlyRAW";
			this.damRadioButtonOnlyRAW.TabStop = true;
			this.damRadioButtonOnlyRAW.UseVisualStyleBackColor = true;
			// 
			// damLabel18
			// 
			this.damLabel18.AccessibleDescription = null;
			this.damLabel18.AccessibleName = null;
			resources.ApplyResources(this.damLabel18, "damLabel18");
			this.damLabel18.BackColor = System.Drawing.Color.Transparent;
			this.damLabel18.Font = null;
			this.damLabel18.ForeColor = System.Drawing.Color.White;
			this.damLabel18.Name = "damLabel18";
			// 
			// damRadioButtonMostJPEG
			// 
			this.damRadioButtonMostJPEG.AccessibleDescription = null;
			this.damRadioButtonMostJPEG.AccessibleName = null;
			resources.ApplyResources(this.damRadioButtonMostJPEG, "damRadioButtonMostJPEG");
			this.damRadioButtonMostJPEG.BackgroundImage = null;
			this.damRadioButtonMostJPEG.Font = null;
			this.damRadioButtonMostJPEG.ForeColor = System.Drawing.Color.White;
			this.damRadioButtonMostJPEG.Name = "damRadioButtonMostJPEG";
			this.damRadioButtonMostJPEG.UseVisualStyleBackColor = true;
			// 
			// damRadioButtonOnlyJPEG
			// 
			this.damRadioButtonOnlyJPEG.AccessibleDescription = null;
			this.damRadioButtonOnlyJPEG.AccessibleName = null;
			resources.ApplyResources(this.damRadioButtonOnlyJPEG, "damRadioButtonOnlyJPEG");
			this.damRadioButtonOnlyJPEG.BackgroundImage = null;
			this.damRadioButtonOnlyJPEG.Font = null;
			this.damRadioButtonOnlyJPEG.ForeColor = System.Drawing.Color.White;
			this.damRadioButtonOnlyJPEG.Name = "damRadioButtonOnlyJPEG";
			this.damRadioButtonOnlyJPEG.UseVisualStyleBackColor = true;
			// 
			// damLabel19
			// 
			this.damLabel19.AccessibleDescription = null;
			this.damLabel19.AccessibleName = null;
			resources.ApplyResources(this.damLabel19, "damLabel19");
			this.damLabel19.BackColor = System.Drawing.Color.Transparent;
			this.damLabel19.Font = null;
			this.damLabel19.ForeColor = System.Drawing.Color.White;
			this.damLabel19.Name = "damLabel19";
			// 
			// damButton1
			// 
			this.damButton1.AccessibleDescription = null;
			this.damButton1.AccessibleName = null;
			resources.ApplyResources(this.damButton1, "damButton1");
			this.damButton1.BackColor = System.Drawing.Color.Gray;
			this.damButton1.BackgroundImage = null;
			this.damButton1.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
			this.damButton1.Font = null;
			this.damButton1.ForeColor = System.Drawing.Color.White;
			this.damButton1.Name = "damButton1";
			this.damButton1.UseVisualStyleBackColor = false;
			this.damButton1.Click += new System.EventHandler(this.damButton1_Click);
			// 
			// damButtonValidate
			// 
			this.damButtonValidate.AccessibleDescription = null;
			this.damButtonValidate.AccessibleName = null;
			resources.ApplyResources(this.damButtonValidate, "damButtonValidate");
			this.damButtonValidate.BackColor = System.Drawing.Color.Gray;
			this.damButtonValidate.BackgroundImage = null;
			this.damButtonValidate.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
			this.damButtonValidate.Font = null;
			this.damButtonValidate.ForeColor = System.Drawing.Color.White;
			this.damButtonValidate.Name = "damButtonValidate";
			this.damButtonValidate.UseVisualStyleBackColor = false;
			this.damButtonValidate.Click += new System.EventHandler(this.damButtonValidate_Click);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = null;
			this.panel1.AccessibleName = null;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = null;
			this.panel1.Controls.Add(this.genderRadioButtonMale);
			this.panel1.Controls.Add(this.genderRadioButtonFemale);
			this.panel1.Font = null;
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.AccessibleDescription = null;
			this.panel2.AccessibleName = null;
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.BackgroundImage = null;
			this.panel2.Controls.Add(this.damPhotoProfessional);
			this.panel2.Controls.Add(this.damPhotoAmateur);
			this.panel2.Font = null;
			this.panel2.Name = "panel2";
			// 
			// panel3
			// 
			this.panel3.AccessibleDescription = null;
			this.panel3.AccessibleName = null;
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.BackgroundImage = null;
			this.panel3.Controls.Add(this.damRadioButtonMostJPEG);
			this.panel3.Controls.Add(this.damRadioButtonOnlyRAW);
			this.panel3.Controls.Add(this.damRadioButtonMostRAW);
			this.panel3.Controls.Add(this.damRadioButtonOnlyJPEG);
			this.panel3.Font = null;
			this.panel3.Name = "panel3";
			// 
			// WizardRegistration
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.damButtonValidate);
			this.Controls.Add(this.damButton1);
			this.Controls.Add(this.damLabel19);
			this.Controls.Add(this.damLabel18);
			this.Controls.Add(this.damLabel17);
			this.Controls.Add(this.damEditBoxResellerTown);
			this.Controls.Add(this.damLabel16);
			this.Controls.Add(this.damEditBoxResellerName);
			this.Controls.Add(this.damLabel15);
			this.Controls.Add(this.damEditBoxPasswordPlus);
			this.Controls.Add(this.damLabel14);
			this.Controls.Add(this.damEditBoxPassword);
			this.Controls.Add(this.damLabel13);
			this.Controls.Add(this.damEditBoxEmailPlus);
			this.Controls.Add(this.damLabel12);
			this.Controls.Add(this.damEditBoxEMail);
			this.Controls.Add(this.damLabel11);
			this.Controls.Add(this.damListBoxCountries);
			this.Controls.Add(this.damLabel10);
			this.Controls.Add(this.damEditBoxState);
			this.Controls.Add(this.damLabel9);
			this.Controls.Add(this.damEditBoxTown);
			this.Controls.Add(this.damLabel8);
			this.Controls.Add(this.damEditBoxPostCode);
			this.Controls.Add(this.damLabel7);
			this.Controls.Add(this.damEditBoxAddress);
			this.Controls.Add(this.damLabel6);
			this.Controls.Add(this.damEditBoxLastName);
			this.Controls.Add(this.damLabel5);
			this.Controls.Add(this.damEditBoxFirstName);
			this.Controls.Add(this.damLabel4);
			this.Controls.Add(this.damLabel3);
			this.Controls.Add(this.damEditBoxTitle);
			this.Controls.Add(this.damLabel2);
			this.Controls.Add(this.damEditBoxCompanyName);
			this.Controls.Add(this.damLabel1);
			this.Controls.Add(this.damLabelWelcome);
			this.DesiredSize = new System.Drawing.Size(508, 223);
			this.Font = null;
			this.FullPage = true;
			this.Name = "WizardRegistration";
			this.Load += new System.EventHandler(this.WizardRegistration_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Events

		/// <summary>
		/// Raised only after the Cancel button is clicked; a host page with no subscribers gets no
		/// response.
		/// </summary>
		public event EventHandler OnCancel;
		public event EventHandler OnAccountCreated;

		#endregion

		/// <summary>
		/// Starts as Color.Empty; Load fills it from the first mandatory control, so it depends on
		/// all mandatory boxes sharing that same designer color.
		/// </summary>
		private Color originalBackColor;

		#region Constructors

		public WizardRegistration()
		{
			InitializeComponent();
		}

		private void WizardRegistration_Load(object sender, EventArgs e)
		{

			this.damLabelWelcome.Text = String.Format(
				Resources.RegistrationDesc,
				ActivationWizard.Product.Name);

			// The list is cleared and rebound further down, so this selection does not survive
			// into the rebound list.
			this.damListBoxCountries.SelectedIndex = 1;

			// Only direct children of the page are scanned, so radio buttons inside panel1 to
			// panel3 are never added.
			foreach (Control c in this.Controls)
			{
				if(c.Tag != null )
				{
					int tag;
					if (int.TryParse((string)c.Tag, out tag))
					{
						if (tag == 100)
						{
							this.mandatoryFields.Add(c);
							c.LostFocus += new EventHandler(c_LostFocus);

							if (originalBackColor.IsEmpty)
								originalBackColor = c.BackColor;
						}
					}
				}
			}

			// Liste des pays

			this.damListBoxCountries.Items.Clear();
			
			this.damListBoxCountries.ValueMember = "CountryNameEn";
			this.damListBoxCountries.DisplayMember = "CountryName";
		
			CultureInfo cultureEN = new CultureInfo("en");
			List<Country> countriesList = new List<Country>();

			// Builds resource keys such as "CCOUNTRY_007" for i = 7; each key is looked up twice,
			// once for the display name in the current UI culture and once in English for the
			// value.
			for(int i=1;i<=239;++i)
			{
				string iso3166 = String.Format("CCOUNTRY_{0:D3}", i);
				try
				{
					string countryName = Resources.ResourceManager.GetString(iso3166);
					string englishName = Resources.ResourceManager.GetString(iso3166, cultureEN);

					countriesList.Add(new Country(countryName, englishName));
				}
				catch { }
			}

			// Because ValueMember is CountryNameEn, SelectedValue later yields the English name
			// whatever language the list is shown in.
			this.damListBoxCountries.DataSource = countriesList;
			this.damEditBoxPassword.UseSystemPasswordChar = true;
			this.damEditBoxPasswordPlus.UseSystemPasswordChar = true;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Only clears the highlight once the box holds non-blank text; it never turns a box red,
		/// which is left to the Validate handler.
		/// </summary>
		void c_LostFocus(object sender, EventArgs e)
		{
			DAMEditBox box = sender as DAMEditBox;
			if (box.Text.Trim().Length > 0)
				box.BackColor = originalBackColor;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Replaces the 508x223 size the designer set, once the control is created.
			this.DesiredSize = new Size(508, 780);
		}
		#endregion

		private void damButton1_Click(object sender, EventArgs e)
		{
			if (OnCancel != null)
				OnCancel(this, EventArgs.Empty);
		}

		/// <summary>
		/// Filled in Load; if Load has not run, the blank-field check in Validate finds nothing to
		/// test.
		/// </summary>
		private List<Control> mandatoryFields = new List<Control>();

		private void damButtonValidate_Click(object sender, EventArgs e)
		{
			bool isValid = true;

			foreach (Control c in this.mandatoryFields)
			{
				DAMEditBox box = c as DAMEditBox;

				// Whitespace-only input counts as empty; a blank field turns red but leaves error
				// empty, so no message box is shown for it.
				if (box.Text.Trim().Length == 0)
				{
					isValid = false;
					box.BackColor = Color.Red;
				}
				else
				{
					box.BackColor = originalBackColor;
				}
			}

			string error = "";

			// The email and password checks run only once every mandatory field is filled, and
			// each later check runs only if the earlier ones pass.
			if (isValid == true)
			{
				if (!ActivationWizard.IsEmail(this.damEditBoxEMail.Text))
				{
					this.damEditBoxEMail.BackColor = Color.Red;
					this.damEditBoxEmailPlus.BackColor = Color.Red;
					isValid = false;
					error = Resources.RegBadEmail;
				}
				else if (this.damEditBoxEMail.Text != this.damEditBoxEmailPlus.Text)
				{
					this.damEditBoxEMail.BackColor = Color.Red;
					this.damEditBoxEmailPlus.BackColor = Color.Red;
					isValid = false;
					error = Resources.RegMismatchMail;
				}
				else
				{
					this.damEditBoxEMail.BackColor = originalBackColor;
					this.damEditBoxEmailPlus.BackColor = originalBackColor;

					if (this.damEditBoxPassword.Text != this.damEditBoxPasswordPlus.Text)
					{
						this.damEditBoxPassword.BackColor = Color.Red;
						this.damEditBoxPasswordPlus.BackColor = Color.Red;
						error = Resources.RegMismatchPass;
						isValid = false;
					}
					else
						if (!IsValidPassword(this.damEditBoxPassword.Text))
						{
							error = Resources.RegBadPassword;
							this.damEditBoxPassword.BackColor = Color.Red;
							this.damEditBoxPasswordPlus.BackColor = Color.Red;
							isValid = false;
						}
						else
						{
							this.damEditBoxPassword.BackColor = originalBackColor;
							this.damEditBoxPasswordPlus.BackColor = originalBackColor;
						}
				}
			}

			if (isValid == false)
			{
				if (error.Length > 0)
					System.Windows.Forms.MessageBox.Show(error, Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
			}
			else
			{
				StringCollection sc = new StringCollection();

				// Maps the UI language to a numeric code, defaulting to 3; for a "fr-FR" UI
				// culture, TwoLetterISOLanguageName is "fr", giving "2".
				int lang = 3;

				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "de": lang = 1;break;
					case "fr": lang = 2;break;
					case "ja": lang = 4;break; 
				}

				// The receiver reads these entries by position; there are twenty in total, so
				// inserting or reordering an entry shifts the meaning of every later slot.
				sc.Add(lang.ToString());
				sc.Add(this.damEditBoxTitle.Text);
				sc.Add(this.genderRadioButtonFemale.Checked ? "2":"1");		// 1 == Male - 2 == Female
				sc.Add(this.damEditBoxLastName.Text);
				sc.Add(this.damEditBoxFirstName.Text);
				sc.Add(this.damEditBoxCompanyName.Text);
				sc.Add(this.damEditBoxAddress.Text);		
				sc.Add(this.damEditBoxPostCode.Text);
				sc.Add(this.damEditBoxTown.Text);
				sc.Add(this.damEditBoxState.Text);
				sc.Add(this.damListBoxCountries.SelectedValue.ToString());
				sc.Add(this.damEditBoxEMail.Text);
				sc.Add(this.damEditBoxPassword.Text);
				sc.Add(ActivationWizard.Product.Version);
				sc.Add(ActivationWizard.Product.ProductType);
				sc.Add("1");

				sc.Add(this.damEditBoxResellerName.Text);
				sc.Add(this.damEditBoxResellerTown.Text);
				sc.Add(damPhotoAmateur.Checked ? "1" : "2");

				string photoQt = "";

				// The designer checks OnlyRAW by default, so this normally yields "1"; if no
				// button is checked, an empty string is sent.
				if (damRadioButtonOnlyRAW.Checked)    
					photoQt = "1";
				else
				  if (damRadioButtonMostRAW.Checked)
					photoQt = "2";
				  else
					  if (damRadioButtonMostJPEG.Checked)
						  photoQt = "3";
					  else
						  if (damRadioButtonOnlyJPEG.Checked)
							  photoQt = "4";

				sc.Add(photoQt);


				string[] arg = new string[sc.Count];
				sc.CopyTo(arg, 0);

				DBOperationStatusCode result;
				
				result = (DBOperationStatusCode)WSClient.Client.CreateAccount(arg, ActivationWizard.Product.SerialNumber);

				// Any code other than the three listed errors, including Success, leaves the
				// switch and raises OnAccountCreated.
				switch (result)
				{
					case DBOperationStatusCode.DuplicateRecord:
						System.Windows.Forms.MessageBox.Show(Resources.DuplicateAccountError);
						return;


					case DBOperationStatusCode.UpdateError:
						System.Windows.Forms.MessageBox.Show(Resources.CreateAccountError);
						return;

					case DBOperationStatusCode.InvalidActivationCode:
						System.Windows.Forms.MessageBox.Show(Resources.CreateAccountError);
						return;

					case DBOperationStatusCode.Success:
						break;
				}

				if (OnAccountCreated != null)
					OnAccountCreated(this, EventArgs.Empty);
			}
		}


		bool IsValidPassword(string p)
		{
			bool result = false;

			// Accepts lengths from 6 to 20 inclusive: "abc12" (5 chars) fails here, and "abc%123"
			// fails the character test below.
			if (p.Length < 6)
				return false;

			if (p.Length > 20)
				return false;

			if (p.IndexOfAny("&'\\*%".ToCharArray()) >= 0)
				return false;

			result = true;

			return result;
		}
	}
}
