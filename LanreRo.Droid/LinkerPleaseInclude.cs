/*
 * Each Include method creates plain code references to events, properties and constructors of
 * Android widgets and .NET binding interfaces. These are members that MvvmCross binding reaches
 * through reflection, which a linker could otherwise strip. Nothing here calls the methods. The
 * handler bodies only read a member and assign it back, or toggle it, so both getter and setter
 * are referenced.
 */
using System;
using Android.Content;
using MvvmCross.Platform.IoC;
using Android.Widget;
using Android.App;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Views;
using System.Windows.Input;
using Android.Text;

namespace LanreRo.Droid
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {         
            // Appending an empty string reads and writes Text, so the getter, the setter and the
            // Click event are all kept.
            button.Click += (s, e) => button.Text = button.Text + "";
        }

        public void Include(CheckBox checkBox)
        {
            // Negating Checked references its getter and setter together with the CheckedChange
            // event.
            checkBox.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs args) { checkBox.Checked = !checkBox.Checked; };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs args) { @switch.Checked = !@switch.Checked; };
        }

        public void Include(View view)
        {
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
        }

        public void Include(TextView text)
        {
            text.TextChanged += delegate (object sender, TextChangedEventArgs args) { text.Text = text.Text + ""; };
            // Unlike the Text access inside the handler, the Hint access runs directly when
            // Include is called.
            text.Hint = text.Hint + "";
        }

        public void Include(CheckedTextView text)
        {
            text.TextChanged += delegate (object sender, TextChangedEventArgs args) { text.Text = text.Text + ""; };
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs args) { cb.Checked = !cb.Checked; };
        }

        public void Include(SeekBar sb)
        {
            // Adding one reads and writes Progress.
            sb.ProgressChanged += delegate (object sender, SeekBar.ProgressChangedEventArgs args) { sb.Progress = sb.Progress + 1; };
        }

        public void Include(Activity act)
        {
            act.Title = act.Title + "";      
        }

        public void Include(INotifyCollectionChanged changed)
        {
            // The formatted string is discarded; the call only serves to touch every property of
            // the collection-change arguments.
            changed.CollectionChanged += (s, e) => string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
        }

        public void Include(ICommand command)
        {
            // References CanExecute, Execute and the CanExecuteChanged event of the command
            // interface.
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) { command.Execute(null); }; };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Overwriting the parameter only serves to reference the parameterless constructor.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            // Reading PropertyName into an unused local keeps the getter referenced.
            changed.PropertyChanged += (sender, e) => { var x = e.PropertyName; };
        }
    }
}
