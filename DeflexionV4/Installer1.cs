/*
 * Runs during setup because RunInstaller(true) marks it for the install tools; after the base
 * install it creates registration subkeys under HKLM and records the install date once. Dispose
 * releases the container made in InitializeComponent.
 */
using System;
using System.Collections;
using System.Configuration.Install;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;


namespace DeflexionV4
{
    [System.ComponentModel.RunInstaller(true)]

    public class Installer1 : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;
        public Installer1()
        {
            InitializeComponent();
        }
        public override void Install(IDictionary stateSaver)
        {

            base.Install(stateSaver);

            //在注册表中建立两个key，用来保存这个软件的注册码和注册名称
            RegistryKey regLocalMachine = Registry.LocalMachine;
            RegistryKey regKey = regLocalMachine.CreateSubKey(@"Software\Miscosoftware\QQSmile\regist");
            try
            {
                // These are created as subkeys, not values, under the regist key.
                regKey.CreateSubKey("Registrarion Name");
                regKey.CreateSubKey("Registrarion Code");

                regKey.Close();
            }
            catch
            {
                regKey.Close();
            }
            RegistryKey regLocalMachine2 = Registry.LocalMachine;
            // OpenSubKey opens read-only and returns null when the key is absent, which the next
            // check handles.
            RegistryKey regKey2 = regLocalMachine2.OpenSubKey(@"Software\smile\yym\install");
            // The date is written only when the key or its install value is missing, so a
            // reinstall keeps the first recorded date.
            if (regKey2 == null || regKey2.GetValue("install") == null)
            {
                try
                {
                    RegistryKey regKey3 = regLocalMachine2.CreateSubKey(@"Software\smile\yym\install");
                    // Date sets the time to midnight; ToString formats it with the current
                    // culture.
                    string str = System.DateTime.Now.Date.ToString();
                    regKey3.SetValue("install", str);
                    regKey3.Close();
                }
                catch
                {
                    if (regKey2 != null)
                    {
                        regKey2.Close();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }

}
