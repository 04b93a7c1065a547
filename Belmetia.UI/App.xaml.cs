using Belmetia.Core.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Belmetia.UI
{
    public partial class App : Application
    {
        /// <summary>
        /// The crash handler is attached before base.OnStartup, so it is in place before the
        /// Startup event is raised.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            //Gestionnaire d'exceptions non gérées
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            base.OnStartup(e);
        }

        /// <summary>
        /// Méthode permettant de sauvegarder les exceptions non gérées de l'application dans un fichier log
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            //Liste de stockage des messages d'exception
            List<string> exceptionsMessages = new List<string>();
            Exception ex = (Exception)e.ExceptionObject;

            //On récupère le message d'exception, les inner exceptions, le stack trace
            //On les place dans une liste de strings pour les exporter dans le ficher log
            exceptionsMessages.Add(Environment.NewLine + "BOF" + Environment.NewLine);
            // Only the time is stamped here; the date is carried by the log file name.
            exceptionsMessages.Add("PRINCIPAL EXCEPTION " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
            exceptionsMessages.Add(ex.Message + Environment.NewLine);
            exceptionsMessages.Add(ex.ToString() + Environment.NewLine);
            GetInnerExceptionsRecursive(ex, ref exceptionsMessages);
            exceptionsMessages.Add(Environment.NewLine + "EOF" + Environment.NewLine);

            // One log per day next to the executable, named day-month-year; append is true so
            // every crash of that day adds to the same file.
            using (StreamWriter writer = new StreamWriter(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DateTime.Now.ToString("dd-MM-yyyy") + ".log"), true))
            {
                exceptionsMessages.ForEach(x =>
                {
                    // Entries already end with a newline, so WriteLine leaves a blank line after
                    // each.
                    writer.WriteLine(x);
                });
            }
        }

        /// <summary>
        /// Méthode récursive permettant le stockage des inner exceptions du principale exception
        /// </summary>
        /// <param name="ex">Exception principale</param>
        /// <param name="result"></param>
        private void GetInnerExceptionsRecursive(Exception ex, ref List<string> result)
        {
            // Stops at the innermost exception; one INNER EXCEPTION block is added per level of
            // nesting.
            if (ex.InnerException == null) return;
            result.Add("INNER EXCEPTION " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
            result.Add(ex.InnerException.ToString() + Environment.NewLine);
            GetInnerExceptionsRecursive(ex.InnerException, ref result);
        }

        /// <summary>
        /// Méthode permettant de gérer la fermeture des vues enfant si la vue principale est fermée
        /// </summary>
        /// <param name="view">Vue enfant</param>
        public static void CreateClosedDelegate(BaseView view)
        {
            //Evènement Closed de la vue, on redémarre la fenêtre précédente
            view.Closed += (object a, EventArgs b) =>
            {
                int count = Application.Current.Windows.Count;
                // The do-while decrements first, so the search starts at the last window and walks
                // back to the newest one whose type namespace starts with the application's own.
                // If none matches, the index drops below zero and the indexer throws.
                do
                {
                    count--;
                }
                while (!Application.Current.Windows[count].GetType().Namespace.StartsWith(Application.Current.GetType().Namespace));
                Application.Current.Windows[count].Show();
            };
        }
    }
}
