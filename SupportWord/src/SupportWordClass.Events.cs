namespace SupportOffice {
    public partial class SupportWordClass {
        /// <summary>
        /// Hooks the held Word's DocumentBeforeClose and WindowActivate events to the handlers
        /// that keep the document being translated out of the user's way.
        /// </summary>
        private void SubscribeToWordEvents(Microsoft.Office.Interop.Word.Application application) {
            application.DocumentBeforeClose += OnDocumentBeforeClose;
            application.WindowActivate += OnWindowActivate;
        }
    }
}
