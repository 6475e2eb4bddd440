/*
 * Opens an ONNX Runtime inference session on a DirectX adapter through DirectML if it can, and on
 * the CPU provider if not. QueryAdapters enumerates adapters through DXGI, skips those flagged
 * software or remote, and tags the rest by name and dedicated memory. Create sorts these
 * candidates and tries each in turn, returning the first session that loads. A failed candidate is
 * logged and sent to Sentry before the next is tried. When no adapter is found or all of them
 * fail, the session is built with the CPU options prepared at the start.
 */
using Microsoft.ML.OnnxRuntime;
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using Vortice.DXGI;
using uCoreServices.Logger;

public class SmartOnnxSession
{
    public static InferenceSession Create(string modelPath)
    {   
        // These extended-optimization options serve only the CPU fallback paths; each GPU attempt
        // builds its own options with full optimization.
        var options = new SessionOptions
        {
            GraphOptimizationLevel = GraphOptimizationLevel.ORT_ENABLE_EXTENDED,
            ExecutionMode = ExecutionMode.ORT_SEQUENTIAL,
            IntraOpNumThreads = Environment.ProcessorCount,
            InterOpNumThreads = Environment.ProcessorCount
        };
        var candidates = QueryAdapters();
        if (candidates.Count == 0)
        {
            Output("[SmartOnnxSession] QueryAdapters() returned 0 — falling back to CPU provider. ");
            options.AppendExecutionProvider_CPU();
            return new InferenceSession(modelPath, options);
        }

        // Example: adapter 0 without dedicated memory and adapter 1 with some sort as 1 then 0,
        // because IsDiscrete outranks DeviceId when the name flags match.
        candidates = candidates
            .OrderByDescending(a => a.HasSoftware)     // Software（Microsoft Basic Render）最高優先
            .ThenByDescending(a => a.IsVirtual)        // VDD 次之（虛擬螢幕）
            .ThenByDescending(a => a.IsDiscrete)       // 有專用視訊記憶體 > 整合式
            .ThenBy(a => a.DeviceId)                   // 同類裝置照 DirectX 列舉順序
            .ToList();

        Output($"[SmartOnnxSession] Found {candidates.Count} candidates:");
        candidates.ForEach(a => Output($"[SmartOnnxSession] DirectX Adapter: {a.DeviceId}:{a.GPUName}, IsS/W:{a.HasSoftware}, IsVirtual:{a.IsVirtual}, IsDiscrete:{a.IsDiscrete}"));

        foreach (var candidate in candidates)
        {
            // Virtual is checked before discrete, and a name-matched software adapter is labelled
            // Integrated because its IsDiscrete is false.
            var type = candidate.IsVirtual ? "Virtual" : candidate.IsDiscrete ? "Discrete" : "Integrated";
            Output($"[SmartOnnxSession] Trying candidate {candidate.DeviceId}:{candidate.GPUName} ({type}) ...");
            try
            {
                var dmlOptions = new SessionOptions
                {
                    GraphOptimizationLevel = GraphOptimizationLevel.ORT_ENABLE_ALL,
                    ExecutionMode = ExecutionMode.ORT_SEQUENTIAL,
                    IntraOpNumThreads = Environment.ProcessorCount,
                    InterOpNumThreads = Environment.ProcessorCount
                };
                // DeviceId is the DXGI enumeration index, which the DirectML provider takes as its
                // device id.
                dmlOptions.AppendExecutionProvider_DML(candidate.DeviceId);

                var session = new InferenceSession(modelPath, dmlOptions);
                Output($"[SmartOnnxSession] SUCCESS: Using {candidate.GPUName} with Device {candidate.DeviceId} for GPU acceleration.");
                return session;
            }
            catch (Exception ex)
            {
                Output($"[SmartOnnxSession] Candidate {candidate.GPUName} failed (trying next): {ex.Message}");
                // The exception is reported and then swallowed, so a candidate that cannot load
                // the model never stops the search.
                SentrySdk.CaptureException(ex);
                // try next candidate
            }
        }

        Output("[SmartOnnxSession] All GPU candidates failed. Falling back to CPU provider ");
        // CPU fallback for robustness
        options.AppendExecutionProvider_CPU();
         return new InferenceSession(modelPath, options);
    }

    // ── Adapter descriptor ─────────────────────────────────────────────────────
    class DxgiAdapterDesc
    {
        public int DeviceId;
        public string GPUName = string.Empty;
        public bool HasSoftware;
        public bool IsVirtual;
        public bool IsDiscrete;


    }

    static List<DxgiAdapterDesc> QueryAdapters()
    {
        var results = new List<DxgiAdapterDesc>();
        try
        {
            using var factory = DXGI.CreateDXGIFactory1<IDXGIFactory1>();
            uint i = 0;
            while (true)
            {
                IDXGIAdapter1 adapter = null;
                var hr = factory.EnumAdapters1(i, out adapter);
                // NotFound marks the end of the adapter list; any other failure skips that index
                // and continues.
                if (hr == ResultCode.NotFound) break;
                if (hr.Failure || adapter == null) { i++; continue; }

                try
                {
                    var desc = adapter.Description1;
                    var name = desc.Description?.Trim() ?? $"Adapter_{i}";

                    // Because flagged software and remote adapters are dropped here, HasSoftware
                    // and IsVirtual later come only from the name checks below.
                    bool isSoftware = (desc.Flags & AdapterFlags.Software) != 0;
                    bool isVirtual = (desc.Flags & AdapterFlags.Remote) != 0;
                    if (isSoftware || isVirtual)
                    {
                        Output($"[SmartOnnxSession] Skipping software adapter: {name}");
                        i++;
                        continue;
                    }

                    var hasSoftware = name.Contains("Basic Render Driver", StringComparison.OrdinalIgnoreCase);
                    var isVirtualAdapter = name.Contains("Virtual Display", StringComparison.OrdinalIgnoreCase) || name.Contains("IddSampleDriver", StringComparison.OrdinalIgnoreCase);
                    // Any dedicated video memory counts as discrete, except for an adapter named
                    // as the basic render driver.
                    var isDiscrete = desc.DedicatedVideoMemory > 0 && !hasSoftware;

                    results.Add(new DxgiAdapterDesc
                    {
                        DeviceId = (int)i,
                        GPUName = name,
                        HasSoftware = hasSoftware,
                        IsVirtual = isVirtualAdapter,
                        IsDiscrete = isDiscrete
                    });
                }
                finally
                {
                    // The finally block also runs on the skip path above, so every enumerated
                    // adapter is disposed after its description is read.
                    adapter?.Dispose();
                }

                i++;
            }
        }
        catch (Exception ex)
        {
            // An error returns whatever adapters were gathered so far, possibly none, which sends
            // Create to the CPU fallback.
            Output("[SmartOnnxSession] QueryAdapters error: " + ex.Message);
            SentrySdk.CaptureException(ex);
        }
        return results;
    }

    static void Output(string message)
    {
        Logger.Append(message);
    }
}
