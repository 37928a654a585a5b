using System;

using System.Reflection;

namespace A
{
    /// <summary>
    /// Hooks the resolve events of the AppDomain and loads an assembly that is kept as an encoded
    /// manifest resource.
    /// </summary>
    internal class EmbeddedAssemblyLoader
    {
        #region Данные класса
        /// <summary>
        /// Динамическая библиотека ресурсов.
        /// </summary>
        private static readonly Assembly resourceAssembly;
        #endregion

        #region Констркуторы ддля класса
        /// <summary>
        /// Статический конструктор класса.
        /// </summary>
        static EmbeddedAssemblyLoader()
        {
            // Both handlers must be registered before Assembly.Load runs, because that load is
            // answered by OnAssemblyResolve.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            Assembly assembly = Assembly.GetExecutingAssembly();
            string embeddedName = GetEmbeddedName(assembly);
            resourceAssembly = Assembly.Load(embeddedName);
        }
        #endregion

        /// <summary>
        /// This is neccessary to trigger the static constructor.
        /// </summary>
        internal static void Initialize()
        {
        }

        /// <summary>
        /// Activate dependent singed assembly.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="args">Event arguments.</param>
        /// <returns>Сборка.</returns>
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string embeddedName = EmbeddedAssemblyLoader.GetEmbeddedName(assembly);
            // The embedded name is the simple assembly name followed by '&'. For example, "Foo,
            // Version=..." becomes "Foo&". Requests for other assemblies return null, so other
            // handlers can answer them.
            if (args.Name.StartsWith(embeddedName))
            {
                System.IO.Stream dllStream = assembly.GetManifestResourceStream(embeddedName);

                // The resource bytes go through EncryptReader.Read with 97 before they are loaded.
                byte[] dll = EncryptReader.Read(97, dllStream);
                return Assembly.Load(dll);
            }

            return null;
        }

        /// <summary>
        /// Получить зашифрованное имя сборки.
        /// </summary>
        /// <param name="assembly">Динамическая библиотека.</param>
        /// <returns>Имя сборки.</returns>
        private static string GetEmbeddedName(Assembly assembly)
        {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0, index);
            }

            return string.Concat(name, '&');
        }

        /// <summary>
        /// Активация зависимой подписанной сборки.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="args">Аргументы события.</param>
        /// <returns>Сборка.</returns>
        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            // A resource request is answered only when the loaded assembly contains a resource
            // with exactly that name; otherwise the handler returns null.
            if (resourceAssembly != null)
            {
                foreach (string manifestResourceName in resourceAssembly.GetManifestResourceNames())
                {
                    if (manifestResourceName == args.Name)
                    {
                        return resourceAssembly;
                    }
                }

                return null;
            }

            return resourceAssembly;
        }
    }
}
