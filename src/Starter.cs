/*
 * Compiles C# source taken from the clipboard and writes the outcome back to the clipboard. The
 * text is read as source, then '≡', then a directory path. Every .dll file in that directory is
 * referenced, and the source is built as an executable. The reply starts with
 * "CompilerResults^&*", followed by "Success" or by the messages.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace ObtaNo
{
    class Starter
    {
        private string _resultText;
        private string _errors;
        private const string _uniSimbol = "^&*";
        private const char _uniSimbolFrompath = '≡';
        public Starter()
        {
            Start();
        }

        private void Start()
        {
            _resultText = Clipboard.GetText();
            if (!string.IsNullOrEmpty(_resultText))
            {
                // The segment after the last '≡' is the directory. With no '≡', the whole text
                // becomes the path.
                var parseSource = _resultText.Split(_uniSimbolFrompath);
                var referencingedAssemblies = parseSource[parseSource.Length - 1];
                _resultText = _resultText.Replace(string.Format("{0}{1}", _uniSimbolFrompath, referencingedAssemblies), "");
                var compiler = new CSharpCodeProvider().CreateCompiler();
                var compilerParameters = new CompilerParameters();
                var files = Directory.GetFiles(referencingedAssemblies);
                foreach (var file in files)
                {
                    if (file.EndsWith(".dll"))
                    {
                        compilerParameters.ReferencedAssemblies.Add(file);
                    }
                }
                compilerParameters.GenerateExecutable = true;
                var compileResult = compiler.CompileAssemblyFromSource(compilerParameters, _resultText);
                if (compileResult.Errors.HasErrors)
                {
                    foreach (CompilerError error in compileResult.Errors)
                    {
                        // Each message becomes "\nnumber^&*line^&*text"; warnings are included
                        // alongside errors.
                        _errors += string.Format("\n{0}{1}{2}{3}{4}", error.ErrorNumber, _uniSimbol, error.Line, _uniSimbol, error.ErrorText);
                    }
                    Clipboard.SetDataObject("CompilerResults" + _uniSimbol + _errors, true);
                }
                else
                {
                    Clipboard.SetDataObject("CompilerResults"+_uniSimbol + "Success", true);
                }
            }
        }
    }
}
