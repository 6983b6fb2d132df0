/*
 * Checks the sprite mesh types. RectMesh builds a centred four-vertex quad with UVs, cropping and
 * colour, and TextureRegion turns a pixel frame of an atlas texture into ratios. TextFont and
 * TextMeshWrapper turn glyphs into per-character quads placed by alignment, and FrameSequences
 * looks up named sequences of regions. Region fills private serialized fields through Set, with a
 * fixed 100 by 50 source size and trim offset (10, 5).
 */
using System;
using UnityEngine;
using Xunit;

public class MeshTests : HostTest
{
	static TextureRegion Region(Rect frame, bool rotated = false, bool trimmed = false, Texture2D tex = null, params Material[] materials)
	{
		var r = ScriptableObject.CreateInstance<TextureRegion>();
		Set(r, "_frame", frame);
		Set(r, "_rotated", rotated);
		Set(r, "_trimmed", trimmed);
		// The source size and offset only matter when a region is marked trimmed.
		Set(r, "_spriteSourceSize", new Rect(10, 5, 0, 0));
		Set(r, "_sourceWidth", 100f);
		Set(r, "_sourceHeight", 50f);
		var m = new Material(Shader.Find("Sprite")) { mainTexture = tex };
		Set(r, "_materials", materials.Length > 0 ? materials : new[] { m });
		return r;
	}

	[Fact]
	public void RectMesh_sizes_crops_maps_and_colours_the_quad()
	{
		var rm = Add<RectMesh>("quad");
		rm.SetSize(100, 40);
		// SetSize(100, 40) centres the quad: vertex 0 is the bottom-left corner (-50, -20) and
		// vertex 2 the top-right (50, 20).
		Near(-50, -20, rm.mesh.vertices[0]);
		Near(50, 20, rm.mesh.vertices[2]);
		// V is flipped from the top: with y 0.2 and height 0.3, v runs from 1 - 0.2 - 0.3 = 0.5 up
		// to 0.8, while u runs 0.25 to 0.75.
		rm.SetUV(0.25f, 0.2f, 0.5f, 0.3f);
		Near(0.25f, 0.5f, rm.mesh.uv[0]);
		Near(0.75f, 0.8f, rm.mesh.uv[2]);
		// The rotated flag turns the UV corners a quarter: vertex 0 now takes (0.25, 0.8) and
		// vertex 1 (0.25, 0.5).
		rm.SetUV(0.25f, 0.2f, 0.5f, 0.3f, true);
		Near(0.25f, 0.8f, rm.mesh.uv[0]);
		Near(0.25f, 0.5f, rm.mesh.uv[1]);

		// Part is clamped to the unit rect, crops the quad and re-derives the UVs.
		rm.Part = new Rect(0, 0, 0.5f, 2);
		// Height 2 is clamped to 1. Width 0.5 halves the 100-unit quad to 50 and keeps the left
		// edge at -50, so the right edge moves to 0.
		Near(-50, -20, rm.mesh.vertices[0]);
		Near(0, 20, rm.mesh.vertices[2]);
		Near(50, rm.width);
		// The last UVs were rotated, so halving the width shortens the v span: vertex 1 moves from
		// 0.5 to 0.65, half of the 0.3 height.
		Near(0.25f, 0.65f, rm.mesh.uv[1]);

		rm.Color = new Color(1, 0, 0);
		Assert.All(rm.mesh.colors, c => Assert.Equal(new Color(1, 0, 0), c));
	}

	[Fact]
	public void RectMesh_binds_its_mesh_with_the_saved_colour()
	{
		var rm = Add<RectMesh>("saved");
		var green = new Color(0, 1, 0);
		// Only the serialized field is set, yet reading the mesh returns four green vertices, so
		// the mesh is built with the saved colour.
		Set(rm, "_color", green);
		Assert.Equal(new[] { green, green, green, green }, rm.mesh.colors);
	}

	[Fact]
	public void RectMesh_lays_out_atlas_regions_and_sets_the_rectangle_centre()
	{
		var rm = Add<RectMesh>("sprite");
		rm.gameObject.AddComponent<Rectangle>();
		rm.transform.localScale = new Vector3(2, 2, 1);
		var trimmed = Region(new Rect(0, 0, 60, 30), trimmed: true);
		rm.SetSize(trimmed, false, 1, 0, 0);
		// For the trimmed 60 by 30 frame in a 100 by 50 source, the left edge is -50 + 10 = -40
		// and the right edge 20. The top is 25 - 5 = 20 and the bottom 20 - 30 = -10.
		Near(-40, -10, rm.mesh.vertices[0]);
		Near(20, 20, rm.mesh.vertices[2]);
		// The rectangle centre is the trimmed quad's centre (-10, 5) scaled by the transform's 2,
		// giving (-20, 10).
		Near(-20, 10, rm.rectangle.Center);

		rm.SetSize(Region(new Rect(0, 0, 60, 30)), true, 2, 10, 5);
		Near(-20, -20, rm.mesh.vertices[0]);
		Near(40, 10, rm.mesh.vertices[2]);
		rm.SetSize(trimmed, true, 1, 10, 5);
		Near(0, -30, rm.mesh.vertices[0]);
		Near(60, 0, rm.mesh.vertices[2]);
	}

	[Fact]
	public void RectMesh_Exclusive_copies_the_mesh()
	{
		var rm = Add<RectMesh>("quad");
		rm.SetSize(10, 10);
		var shared = rm.mesh;
		// Exclusive gives the object its own copy, which the MeshFilter then holds. Resizing
		// afterwards leaves the old mesh at 10 by 10, with (-5, -5) still its first vertex.
		rm.Exclusive();
		Assert.NotSame(shared, rm.mesh);
		Assert.Same(rm.mesh, rm.GetComponent<MeshFilter>().mesh);
		rm.SetSize(20, 20);
		Near(-5, -5, shared.vertices[0]);
		Near(-10, -10, rm.mesh.vertices[0]);
	}

	static TextFont Font()
	{
		var f = ScriptableObject.CreateInstance<TextFont>();
		// Two glyphs in a 256 by 256 texture: 'a' at 16 by 32 pixels and 'b' at (64, 128), 32 by
		// 32.
		f.Apply("ab".ToCharArray(), new[] { new Rect(0, 0, 16, 32), new Rect(64, 128, 32, 32) }, new Material[0], 256, 256);
		return f;
	}

	[Fact]
	public void TextFont_looks_up_glyphs_and_logs_a_missing_one()
	{
		var f = Font();
		Assert.True(f.Contains('b'));
		// 64/256 = 0.25, 128/256 = 0.5 and 32/256 = 0.125.
		Assert.Equal(new Rect(0.25f, 0.5f, 0.125f, 0.125f), f.GetRatioFrame('b'));
		var infos = f.GetCharInfos("ab");
		Assert.Equal(new Vector2(32, 32), infos[1].size);
		// The width is the sum of the glyph widths, 16 + 32 = 48.
		Assert.Equal(48, TextFont.GetWidth(infos));
		var missing = default(CharInfo);
		// A missing glyph logs its key and yields a fallback UV of 0.1 square with zero size,
		// rather than throwing.
		Assert.Equal("Error: key: z\n", Output(() => missing = f.GetCharInfo('z')));
		Assert.Equal(new Rect(0, 0, 0.1f, 0.1f), missing.uv);
		Assert.Equal(Vector2.zero, missing.size);
	}

	/// <summary>
	/// The lines "ab" and "a" make a 48 by 60 block. Middle shifts x by half the line's width (24
	/// for "ab", 8 for "a") and y by 30. Right and bottom shift by the full amounts.
	/// </summary>
	[Theory]
	[InlineData(TextMeshWrapper.HorizontalAlign.Left, TextMeshWrapper.VerticalAlign.Top, 0, 0, 0)]
	[InlineData(TextMeshWrapper.HorizontalAlign.Middle, TextMeshWrapper.VerticalAlign.Middle, -24, -8, -30)]
	[InlineData(TextMeshWrapper.HorizontalAlign.Right, TextMeshWrapper.VerticalAlign.Bottom, -48, -16, -60)]
	public void TextMeshWrapper_lays_out_lines_by_alignment(TextMeshWrapper.HorizontalAlign h, TextMeshWrapper.VerticalAlign v, float x1, float x2, float y)
	{
		var f = Font();
		var t = Add<TextMeshWrapper>("text");
		t.horizontalAlign = h;
		t.verticalAlign = v;
		t.UpdateMesh(f.GetCharInfos("ab"), f.GetCharInfos("a"));
		Assert.Equal(new Vector2(48, 60), t.LocalSize);
		// Three glyphs give 4 vertices and 6 triangle indices each.
		Assert.Equal(12, t.mesh.vertexCount);
		Assert.Equal(18, t.mesh.triangles.Length);
		Near(x1, y - 32, t.mesh.vertices[0]);
		Near(x1 + 16, y, t.mesh.vertices[2]);
		Near(x1 + 16, y - 32, t.mesh.vertices[4]);
		Near(x2, y + 30 - 32, t.mesh.vertices[8]);
		// 'a' spans u 0 to 16/256 = 0.0625, and v from 1 - 32/256 = 0.875 up to 1.
		Near(0, 0.875f, t.mesh.uv[0]);
		Near(0.0625f, 1, t.mesh.uv[2]);
	}

	[Fact]
	public void TextMeshWrapper_lays_out_native_glyphs_flipped_or_not_and_recolours()
	{
		var t = Add<TextMeshWrapper>("text");
		t.horizontalAlign = TextMeshWrapper.HorizontalAlign.Middle;
		var glyph = new CharacterInfo { vert = new Rect(1, 2, 10, -20), uv = new Rect(0.1f, 0.2f, 0.3f, 0.4f) };
		var flipped = glyph;
		flipped.flipped = true;
		t.UpdateMesh(new[] { glyph, flipped });
		// Middle alignment centres the two native glyphs' 20-unit span, so the first glyph's x of
		// 1 shifts by -10 to -9. Its bottom is 2 - 20 = -18.
		Near(-9, -18, t.mesh.vertices[0]);
		Near(1, 2, t.mesh.vertices[7]);
		Near(0.1f, 0.2f, t.mesh.uv[0]);
		Near(0.4f, 0.6f, t.mesh.uv[2]);
		// The unflipped glyph maps its UV rect corners directly. The flipped one swaps the axes,
		// so its corners 5 and 7 read (0.1, 0.6) and (0.4, 0.2).
		Near(0.1f, 0.2f, t.mesh.uv[4]);
		Near(0.1f, 0.6f, t.mesh.uv[5]);
		Near(0.4f, 0.2f, t.mesh.uv[7]);
		t.Color = Color.black;
		// Setting Color recolours every vertex of both glyphs.
		Assert.Equal(8, t.mesh.colors.Length);
		Assert.All(t.mesh.colors, c => Assert.Equal(Color.black, c));
	}

	[Fact]
	public void TextureRegion_gives_ratio_frames_texture_and_materials()
	{
		var tex = new Texture2D(512, 256);
		var region = Region(new Rect(128, 64, 64, 32), tex: tex);
		Assert.Same(tex, region.texture);
		// (128, 64, 64, 32) over 512 by 256 gives 0.25, 0.25, 0.125, 0.125. Rotated, the width and
		// height trade places: 32/512 = 0.0625 and 64/256 = 0.25.
		Assert.Equal(new Rect(0.25f, 0.25f, 0.125f, 0.125f), region.ratioFrame);
		Assert.Equal(new Rect(0.25f, 0.25f, 0.0625f, 0.25f), Region(new Rect(128, 64, 64, 32), true, tex: tex).ratioFrame);
		Assert.Equal(new Rect(1, 1, 1, 1), Region(new Rect(20, 20, 20, 20)).ratioFrame);

		var plain = new Material(Shader.Find("Plain"));
		var glow = new Material(Shader.Find("Glow"));
		var two = Region(new Rect(0, 0, 1, 1), materials: new[] { plain, glow });
		// Materials are matched by shader; an absent shader gives null and index -1.
		Assert.Same(glow, two.FindMaterial(Shader.Find("Glow")));
		Assert.Equal(1, two.IndexOf(Shader.Find("Glow")));
		Assert.Null(two.FindMaterial(Shader.Find("None")));
		Assert.Equal(-1, two.IndexOf(Shader.Find("None")));
	}

	[Fact]
	public void FrameSequences_find_sequences_by_name_and_index()
	{
		var frame = Region(new Rect(0, 0, 1, 1));
		var seqs = new FrameSequences.Sequence[3];
		for (int i = 0; i < 3; i++)
		{
			// Two sequences share the name "walk", and lookup by name returns the first, seqs[0].
			seqs[i] = new FrameSequences.Sequence { name = i == 1 ? "run" : "walk" };
			Set(seqs[i], "frames", new[] { frame });
		}
		var fs = ScriptableObject.CreateInstance<FrameSequences>();
		fs.name = "hero";
		Set(fs, "_sequenceList", seqs);
		Assert.Same(seqs[0], fs["walk"]);
		Assert.Null(fs["fly"]);
		Assert.Equal(1, fs.IndexOf("run"));
		Assert.Equal(-1, fs.IndexOf("fly"));
		Assert.Same(seqs[2], fs[2]);
		Assert.Equal(1, fs["run"].frameCount);
		Assert.Same(frame, fs["run"][0]);
		// An out-of-range index logs the index, the count and the asset name, then throws.
		// Negative indexes use their own message label.
		Assert.Equal("Error: lengthError:3:3 name:hero\n", Output(() => Assert.Throws<IndexOutOfRangeException>(() => fs[3])));
		Assert.Equal("Error: lengthError1:-1:3 name:hero\n", Output(() => Assert.Throws<IndexOutOfRangeException>(() => fs[-1])));
	}
}
