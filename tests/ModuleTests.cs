/*
 * Checks handle sharing with a count in the block's first 8 bytes, the text and serialization of
 * ModuleLoadExceptionHandlerException, and the order in which module-unload handlers run in a
 * child AppDomain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using ATL;
using CrtImplementationDetails;
using Xunit;

// Module1's lists are process-wide, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ModuleTests
{
	[Fact]
	public void HandlesShareACountedBlock()
	{
		// Each block's first 8 bytes hold its count. The other block starts at 2, so when c gives
		// up its share the count only falls to 1, and the test frees that block itself.
		long* block = (long*)Marshal.AllocHGlobal(8), other = (long*)Marshal.AllocHGlobal(8);
		*block = 1;
		*other = 2;
		NativeHandle a = default(NativeHandle), b = default(NativeHandle), c = default(NativeHandle);
		*(long**)&a = block;
		*(long**)&c = other;
		NativeHandle.Assign(&b, &a);
		// Assigning a handle to itself must leave the count unchanged.
		NativeHandle.Assign(&b, &b);
		NativeHandle.Assign(&c, &a);
		Assert.Equal(3, *block);
		Assert.Equal(1, *other);
		Assert.True(*(long**)&c == block);
		NativeHandle.Release(&a);
		// Releasing a handle that is already zeroed must not lower the count again.
		NativeHandle.Release(&a);
		Assert.Equal(2, *block);
		Assert.Equal(0, *(long*)&a);
		NativeHandle.Release(&b);
		NativeHandle.Release(&c);
		Assert.Equal(0, *(long*)&c);
		Marshal.FreeHGlobal((IntPtr)other);
	}

	[Fact]
	public void HandlerExceptionShowsBothTracesAndSerializesTheNestedOne()
	{
		ModuleLoadExceptionHandlerException e = new ModuleLoadExceptionHandlerException("load failed",
			new InvalidOperationException("primary"), new ArgumentException("nested"));
		Assert.Equal("\nCrtImplementationDetails.ModuleLoadExceptionHandlerException: load failed\n"
			+ "--- Start of primary exception ---\nSystem.InvalidOperationException: primary\n--- End of primary exception ---\n\n"
			+ "--- Start of nested exception ---\nSystem.ArgumentException: nested\n--- End of nested exception ---\n", e.ToString());
		// With no primary or nested exception, each section is left empty.
		Assert.Contains("---\n\n--- End of primary exception", new ModuleLoadExceptionHandlerException("m", null, null).ToString());

		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream();
		formatter.Serialize(stream, e);
		stream.Position = 0;
		ModuleLoadExceptionHandlerException copy = (ModuleLoadExceptionHandlerException)formatter.Deserialize(stream);
		Assert.Equal("nested", copy.NestedException.Message);
		Assert.Equal("primary", copy.InnerException.Message);
	}

	/// <summary>
	/// A MarshalByRefObject reaches the child domain as a proxy, so calls made there are recorded
	/// in this domain's instance.
	/// </summary>
	public class Recorder : MarshalByRefObject
	{
		public List<string> Calls = new List<string>();
		public void Add(string call) { Calls.Add(call); }
	}

	private static void Register()
	{
		Recorder recorder = (Recorder)AppDomain.CurrentDomain.GetData("recorder");
		ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => recorder.Add("first"));
		ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => recorder.Add("second"));
	}

	[Fact]
	public void UnloadRunsTheNewestHandlerFirst()
	{
		Recorder recorder = new Recorder();
		AppDomain domain = AppDomain.CreateDomain("unload", null, AppDomain.CurrentDomain.SetupInformation);
		domain.SetData("recorder", recorder);
		// DoCallBack runs Register inside the child domain, and unloading that domain fires the
		// handlers it added.
		domain.DoCallBack(Register);
		AppDomain.Unload(domain);
		Assert.Equal(new[] { "second", "first" }, recorder.Calls);
	}
}
