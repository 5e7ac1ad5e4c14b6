using System;

namespace OctoPack;

/// <summary>
/// Coverage-weighted averaging of source pixels into output blocks. This is
/// not point sampling, so details are unioned into their block instead of
/// becoming dropouts.
/// </summary>
public static class PixelBlocks
{
    /// <summary>
    /// Pixels are RGBA bytes, row-major; width and height must both be multiples of block.
    /// </summary>
    public static byte[] Reduce(byte[] pixels, int width, int height, int block)
    {
        if (pixels == null || pixels.Length != width * height * 4 || block < 1
            || width % block != 0 || height % block != 0)
            throw new ArgumentException("Invalid pixel grid");
        int w = width / block, h = height / block;
        var result = new byte[w * h * 4];
        for (int my = 0; my < h; my++)
            for (int mx = 0; mx < w; mx++)
                for (int channel = 0; channel < 4; channel++)
                {
                    int sum = 0;
                    for (int dy = 0; dy < block; dy++)
                        for (int dx = 0; dx < block; dx++)
                            sum += pixels[((my * block + dy) * width + mx * block + dx) * 4 + channel];
                    // Adds half the block area before dividing so the mean rounds to nearest, e.g.
                    // block 2 sums 1,1,1,2 = 5, (5+2)/4 = 1.
                    result[(my * w + mx) * 4 + channel] =
                        (byte)((sum + block * block / 2) / (block * block));
                }
        return result;
    }
}
