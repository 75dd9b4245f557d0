/*
 * Picks a language's resource strings and applies them to a Windows Forms form. LocalizeForm finds
 * the form's title by its Name, menu items by their field names, and other controls by their Tag,
 * using reflection over the form's private instance fields. Missing strings leave the existing
 * text in place.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace PocketPachisi.locale
{
    public class Locale
    {
        private string name;
        private System.Resources.ResourceManager resMan;

        private Locale(string name, System.Resources.ResourceManager resMan)
        {
            this.name = name;
            this.resMan = resMan;
        }
        /// <summary>
        /// Any other value, including null, falls back to English.
        /// </summary>
        public static Locale Get(String lang)
        {
            if ("eo".Equals(lang))
            {
                return new Locale("eo", eo.ResourceManager);
            }
            if ("ru".Equals(lang))
            {
                return new Locale("ru", ru.ResourceManager);
            }

            return new Locale("en", en.ResourceManager);
        }

        public string Name
        {
            get { return name; }
        }


        /// <summary>
        /// Returns null when the key is missing, which callers take to mean keep the current text.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return resMan.GetString(name);
            }
        }

        public void LocalizeForm(System.Windows.Forms.Form form)
        {
            string label = this[form.Name];
            if (label != null)
            {
                form.Text = label;
            }
            // Only non-public instance fields are scanned, so controls held in public fields or
            // not held in a field are skipped.
            foreach (System.Reflection.FieldInfo fi in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (typeof(System.Windows.Forms.MenuItem).IsAssignableFrom(fi.FieldType))
                {
                    label = this[fi.Name];
                    if (label != null)
                    {
                        System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)fi.GetValue(form);
                        mi.Text = label;
                    }
                }
                else
                {
                    Control ctrl = fi.GetValue(form) as Control;
                    if (ctrl != null && ctrl.Tag != null)
                    {
                        label = this[ctrl.Tag.ToString()];
                        if (label != null)
                        {
                            if (ctrl is ComboBox)
                            {
                                ComboBox cb = ctrl as ComboBox;
                                // A combo box string is a semicolon-separated item list. The items
                                // are rebuilt, and the old selection is restored by position, not
                                // by text.
                                String[] items = label.Split(';');
                                int selected = cb.SelectedIndex;
                                
                                cb.BeginUpdate();
                                cb.Items.Clear();
                                foreach (String item in items)
                                {
                                    cb.Items.Add(item);
                                }

                                cb.SelectedIndex = selected;
                                cb.EndUpdate();
                            }
                            else
                            {
                                ctrl.Text = label;
                            }
                        }
                    }
                }
            }
            // Forces an immediate repaint so the new texts show at once.
            form.Invalidate();
            form.Update();
        }
    }
}
