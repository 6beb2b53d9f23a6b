#!/usr/bin/env python3
"""Rewrites each project's list of files that do not compile yet.

For each project, in build order, it compiles the project's files with the C# compiler,
drops every file that has an error, and repeats until the rest compiles; the dropped files,
each with its first error as the reason, become the project's exclusion group (the
ItemGroup with Condition="'$(NoExclusions)' != 'true'"). Files removed outside that group
(repeats of a class whose fuller copy builds) stay out and are left alone.
Run from the repository root after `dotnet build` has built stubs/: python3 build/prune.py
"""
import glob, html, os, re, subprocess, sys

ROOT = os.path.abspath(os.path.join(os.path.dirname(__file__), '..'))
OUT = os.path.join(ROOT, 'obj', 'prune')
FW = os.path.expanduser('~/.nuget/packages/microsoft.netframework.referenceassemblies.net48/1.0.3/build/.NETFramework/v4.8/')
FWREFS = ('mscorlib System System.Core System.Data System.Drawing System.Windows.Forms System.Xml System.Xml.Linq '
          'System.Design System.Configuration Microsoft.VisualBasic System.Runtime.Serialization System.Web '
          'System.Data.DataSetExtensions Microsoft.CSharp Accessibility System.Runtime.Remoting '
          'System.Runtime.Serialization.Formatters.Soap System.Web.Services System.Configuration.Install '
          'System.IO.Compression System.Security').split()
CSC = glob.glob('/usr/share/dotnet/sdk/*/Roslyn/bincore/csc.dll')[-1]
COND = "<ItemGroup Condition=\"'$(NoExclusions)' != 'true'\">"

def project_files(proj):
    """(project file, sources file holding the exclusion group, source folders, kind, assembly, refs)"""
    t = open(proj).read()
    kind = 'winexe' if '<OutputType>WinExe' in t else 'exe' if '<OutputType>Exe' in t else 'library'
    asm = re.search(r'<AssemblyName>([^<]+)', t).group(1)
    d = os.path.dirname(proj)
    props = [os.path.normpath(os.path.join(d, m)) for m in re.findall(r'<Import Project="([^"]+)"', t)]
    holders = props or [proj]
    refs = [os.path.normpath(os.path.join(d, m)) for m in re.findall(r'<ProjectReference Include="([^"]+)"', t)]
    for pid, ver in re.findall(r'<PackageReference Include="([^"]+)" Version="([^"]+)"', t):
        base = os.path.expanduser('~/.nuget/packages/%s/%s/lib/' % (pid.lower(), ver))
        for tfm in ('net48', 'net472', 'net471', 'net47', 'net462', 'net461', 'net46', 'net45', 'net40', 'netstandard2.0'):
            dlls = glob.glob(base + tfm + '/*.dll')
            if dlls:
                refs += dlls
                break
    return kind, asm, holders, refs

def sources(holder):
    d = os.path.dirname(holder)
    t = open(holder).read()
    head = t.split(COND)[0]
    keep_out = {os.path.normpath(os.path.join(d, m.replace('$(MSBuildThisFileDirectory)', '')))
                for m in re.findall(r'<Compile Remove="([^"]+)"', head)}
    fs = [f for f in glob.glob(os.path.join(d, 'src', '**', '*'), recursive=True)
          if f.lower().endswith('.cs') and os.path.normpath(f) not in keep_out]
    return sorted(fs)

def compile_(files, refs, kind, asm):
    os.makedirs(OUT, exist_ok=True)
    out = os.path.join(OUT, asm + ('.dll' if kind == 'library' else '.exe'))
    rsp = ['-nologo', '-noconfig', '-nostdlib+', '-target:' + kind, '-out:' + out, '-langversion:latest', '-warn:0']
    rsp += ['-r:"%s"' % r for r in [FW + n + '.dll' for n in FWREFS] + refs]
    rsp += ['"%s"' % f for f in files]
    open(os.path.join(OUT, asm + '.rsp'), 'w').write('\n'.join(rsp))
    p = subprocess.run(['dotnet', CSC, '@' + os.path.join(OUT, asm + '.rsp')], capture_output=True, text=True)
    errs, other = {}, []
    for line in p.stdout.splitlines():
        m = re.match(r'(.+?)\((\d+),(\d+)\): error (CS\d+): (.*)', line)
        if m:
            errs.setdefault(os.path.abspath(m.group(1)), '%s: %s' % (m.group(4), m.group(5)))
        elif ': error ' in line:
            other.append(line)
    return errs, other, out

def write_group(holder, items):
    t = open(holder).read()
    d = os.path.dirname(holder)
    lines = []
    for f, r in sorted(items):
        rel = os.path.relpath(f, d)
        r = html.escape(r.replace('--', '- -'), quote=False)
        r = r if len(r) <= 160 else r[:157] + '...'
        inc = ('$(MSBuildThisFileDirectory)' + rel) if holder.endswith('.props') else rel
        lines.append('    <!-- %s -->\n    <Compile Remove="%s" />' % (r, inc))
    block = COND + '\n' + ''.join(l + '\n' for l in lines) + '  </ItemGroup>'
    if COND in t:
        t = re.sub(re.escape(COND) + r'.*?</ItemGroup>', lambda m: block, t, count=1, flags=re.S)
    else:
        t = t.replace('</Project>', '  <!-- Files that do not compile yet, with the reason; build with -p:NoExclusions=true to list every error. -->\n  ' + block + '\n</Project>')
    open(holder, 'w').write(t)

def main():
    order = sys.argv[1:] or [
        '001_FunctionsLibrary/FunctionsLibrary.csproj', '012_LordaVex/LordaVex.csproj',
        '014_ValnoriaLightRidgeMessageService/Valnoria.LightRidge.MessageService.csproj',
        '025_ValnoriaElronorScriptRunner/Valnoria.Elronor.ScriptRunner.csproj',
        '005_Valnoria/Valnoria.DashBoardControlsLibrary.csproj',
        '020_ValnoriaLightRidgePEAdvisor/Valnoria.LightRidge.PEAdvisor.csproj',
        '015_ValnoriaLightRidge/Valnoria.LightRidge.ApplicationManager.csproj',
        '013_PISDKAdapter/PIAdapter.csproj', '019_ValnoriaLightRidge/Valnoria.LightRidge.OvationAdaptor.csproj',
        '022_ValnoriaLightRidge/Valnoria.LightRidge.SiteDataAdaptor.csproj',
        '023_ValnoriaLightRidge/Valnoria.LightRidge.SquareDAdapter.csproj',
        '024_ValnoriaLightRidge/Valnoria.LightRidge.BravoTixAdapter.csproj']
    built = {}
    for proj in order:
        proj = os.path.join(ROOT, proj)
        kind, asm, holders, prefs = project_files(proj)
        refs = []
        for r in prefs:
            if r.endswith('.dll'):
                refs.append(r)
            elif r in built:
                refs.append(built[r])
            else:  # stubs and other projects built by dotnet build
                _, rasm, _, _ = project_files(r)
                refs += glob.glob(os.path.join(os.path.dirname(r), 'bin', 'Debug', rasm + '.dll'))
        files = {f: h for h in holders for f in sources(h)}
        excluded = {}
        while True:
            errs, other, out = compile_([f for f in files if f not in excluded], refs, kind, asm)
            if not errs:
                break
            excluded.update(errs)
        if other:
            print('\n'.join(other))
        built[proj] = out
        for h in holders:
            write_group(h, [(f, r) for f, r in excluded.items() if files.get(f) == h])
        print('%s: %d files in, %d out' % (asm, len(files) - len(excluded), len(excluded)))

main()
