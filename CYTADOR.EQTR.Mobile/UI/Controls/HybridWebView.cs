/*
 * Exposes web content changes and script traffic as events rather than acting on them itself. A
 * change to Source is re-raised as SourceChanged on the control's dispatcher.
 * EvaluateJavaScriptAsync raises RequestEvaluateJavaScript for whatever subscribes, and
 * InvokeAction raises JavaScriptAction with a string payload. Refresh reloads by clearing and
 * restoring Source, which goes through the same SourceChanged path.
 */
using Microsoft.Maui.Controls.Shapes;
using System;
using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.UI.Controls
{
    public class HybridWebView : WebView
    {
        
        public event EventHandler<SourceChangedEventArgs> SourceChanged;
        
        public event EventHandler<JavaScriptActionEventArgs> JavaScriptAction;

        public event EventHandler<EvaluateJavaScriptAsyncRequest> RequestEvaluateJavaScript;
   
        public HybridWebView()
        {
            // Filters all property changes down to Source. The old value is not available here, so
            // null is passed for it.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == SourceProperty.PropertyName)
                {
                    OnSourceChanged(this, null, Source);
                }
            };
        }

        public async Task EvaluateJavaScriptAsync(EvaluateJavaScriptAsyncRequest request)
        {
            // Task.Run raises the event on a thread-pool thread, so handlers run off the UI
            // thread. The task completes once synchronous handlers return, or at once when there
            // are none.
            await Task.Run(() => RequestEvaluateJavaScript?.Invoke(this, request));
        }

        public void Refresh()
        {
            if (Source == null) return;

            var oldSource = Source;

            // The two assignments cause two Source changes, so SourceChanged fires twice: first
            // with a null source, then with the old one.
            Source = null;
            Source = oldSource;
        }

        private static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HybridWebView;

            // Dispatch queues the event on the control's dispatcher, so subscribers receive it
            // after the setter has returned.
            bindable.Dispatcher.Dispatch(() => { 
                control.SourceChanged?.Invoke(control, new SourceChangedEventArgs(newValue as WebViewSource));
            });
        }
      
       
        /// <summary>
        /// Only JavaScriptAction subscribers are dropped. After this, InvokeAction does nothing,
        /// while the other events keep their handlers.
        /// </summary>
        public void Cleanup()
        {
            // Do any preperation before being destroyed here
            JavaScriptAction = null;
        }

        /// <summary>
        /// Raises the event synchronously on the caller's thread.
        /// </summary>
        public void InvokeAction(string data)
        {
            JavaScriptAction?.Invoke(this, new JavaScriptActionEventArgs(data));
        }
    }
    public class SourceChangedEventArgs : EventArgs
    {
        public WebViewSource Source { get; private set; }

        public SourceChangedEventArgs(WebViewSource source)
        {
            Source = source;
        }
    }
    public class JavaScriptActionEventArgs : EventArgs
    {
        public string Payload { get; private set; }

        public JavaScriptActionEventArgs(string payload)
        {
            Payload = payload;
        }
    }
}
