/*
 * Base for batch task settings: it holds one flag, annotated for a property grid, and a way to
 * copy the settings.
 */
using System;
using System.ComponentModel;

namespace PluginInterface.Batch
{
    public class TaskParametersBase: ICloneable
    {

        private bool _stopOnFailure;

        [DisplayName("Avbryt vid fel")]
        [Description("Anger om jobbet ska fortsätta även om fel inträffar vid bearbetning av denna uppgiften.")]
        [DefaultValue(false)]
        [Category("0. Batchjobbsinställningar")]
        public bool StopOnFailure
        {
            get { return _stopOnFailure; }
            set { _stopOnFailure = value; }
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, so any reference-typed fields a subclass adds
            // stay shared between the copy and the original.
            return this.MemberwiseClone();
        }
    }
}
