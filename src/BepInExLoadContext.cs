/*
 * Sends assemblies the default context already holds back to it, and loads native libraries from
 * BepInEx/core; the static fields and delegate types only describe names, folders and call shapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

internal class BepInExLoadContext : AssemblyLoadContext
{
    /// <summary>
    /// The empty entry combines to the base folder itself, ahead of BepInEx/core.
    /// </summary>
    public static readonly IReadOnlyList<string> RelativeSearchPaths = new[] { string.Empty, Path.Combine("BepInEx", "core") };

    public static readonly string BepInExCoreName = "BepInEx.Core";
    public static readonly string BepInExPaths = nameof(BepInExPaths);

    protected override Assembly? Load(AssemblyName assemblyName)
    {
        // Full names must match exactly, so another version of a loaded assembly is not sent back.
        if (Default.Assemblies.FirstOrDefault(a => a.FullName == assemblyName.FullName) is { })
        {
            // shared assemblies go to default context, to avoid exceptions during type comparisons
            return null;
        }

        return base.Load(assemblyName);
    }

    protected override nint LoadUnmanagedDll(string unmanagedDllName)
    {
        // The requested name is appended unchanged; zero lets the runtime try its default search.
        NativeLibrary.TryLoad(Path.Combine("BepInEx", "core", unmanagedDllName), out var handle);
        return handle;
    }

    public delegate void Paths_SetExecutablePath(string executablePath, string? bepinRootPath = null, string? managedPath = null, bool gameDataRelativeToManaged = false, string[]? dllSearchPath = null);
}

internal delegate void BasePlugin_Load();
