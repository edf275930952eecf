/*
 * Base view model for one command in the editor's list. It keeps the shared AdministrationRequest
 * and exposes the command currently installed in it, which subclasses cast to their own command
 * type. Subclasses supply input validation, a display name, the command type MainViewModel looks
 * up, and per-field errors for data binding.
 */
using System.ComponentModel;
using IntelPolicyUICommons;

namespace CommandEditorDll.ViewModel
{
    public abstract class CommandViewModel : BaseViewModel, IDataErrorInfo
    {
        private Model.AdministrationRequest administrationCommandRequest;

        /// <summary>
        /// Reads through to whatever CommandData holds now, so it returns the subclass's command
        /// only after MainViewModel has selected this view model.
        /// </summary>
        protected Model.Command command
        {
            get
            {
                return AdministrationCommandRequest.AdministrationCommand.CommandData;
            }
        }

        public Model.AdministrationRequest AdministrationCommandRequest
        {
            get
            {
                return administrationCommandRequest;
            }
            protected set
            {
                administrationCommandRequest = value;
            }
        }

        protected CommandViewModel(Model.AdministrationRequest administrationCommandRequest)
        {
            AdministrationCommandRequest = administrationCommandRequest;
        }

        public abstract void ValidateInput();

        public abstract string CommandDisplayName { get; }
        public abstract Model.AdministrationCommand.CommandType CommandType { get; }
        /// <summary>
        /// MainViewModel calls this after installing this command, so the bound fields reread the
        /// newly installed data.
        /// </summary>
        internal abstract void TriggerOnPropertyChanged();

        /// <summary>
        /// Null means no object-level error; field errors come from the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
        public abstract bool CanProcessCommand { get; }
        public abstract string this[string columnName] { get; }
    }
}
