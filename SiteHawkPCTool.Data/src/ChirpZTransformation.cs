/*
 * Turns complex frequency-domain samples into a distance-domain magnitude profile. ComputeDtf
 * scales each sample's magnitude by a cosine-sum window and maps the requested distance range onto
 * a fraction of the maximum distance. It then runs an inverse chirp-Z transform. CZT builds two
 * padded sequences and convolves them with three passes of the in-place radix-2 FFT, and FFT needs
 * FFTShuffle to put the elements into bit-reversed order first. The last step adds a loss in dB
 * that grows with distance and returns linear magnitudes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Numerics;

namespace SiteHawkPCTool.Data
{
    public class ChirpZTransformation
    {
        /// <summary>
        /// Reorders the array in place into bit-reversed index order. i holds the bit-reversed
        /// value of j, and swapping only when i &gt; j exchanges each pair once. For length 4, the
        /// only swap is between indices 1 and 2.
        /// </summary>
        public static void FFTShuffle(Complex[] numbers)
        {
            int i = 0;
            for (int j = 0; j < numbers.Length; j++)
            {
                if (i > j)
                {
                    Complex temp = numbers [i];
                    numbers [i] = numbers [j];
                    numbers [j] = temp;
                }
                // Adds one to i counting from its top bit: each set bit from the top is cleared as
                // the carry moves down, then the first clear bit is set.
                int k = numbers.Length / 2;
                while ((k >= 2) && (i >= k))
                {
                    i -= k;
                    k /= 2;
                }
                i += k;
            }
        }

        /// <summary>
        /// Iterative radix-2 transform written for a power-of-two length, such as CZT's L. After
        /// the shuffle, each pass merges blocks of size lev/2 into blocks of size lev, using
        /// butterflies whose twiddle w steps by wLev: exp(-2πi/lev) forward and exp(+2πi/lev)
        /// inverse.
        /// </summary>
        public static void FFT(Complex[] numbers, bool isInverseTransform)
        {
            FFTShuffle(numbers);
            int c = isInverseTransform ? 1 : -1;
            for (int lev = 2; lev <= numbers.Length; lev *= 2)
            {
                double ang = c * 2 * Math.PI / lev;
                Complex wLev = new Complex(Math.Cos(ang), Math.Sin(ang));
                Complex w = new Complex(1, 0);
                for (int k = 0; k < lev / 2; k++)
                {
                    for (int j = 0; j < numbers.Length; j += lev)
                    {
                        int i0 = j + k;
                        int i1 = i0 + lev / 2;
                        Complex t0 = numbers [i0];
                        Complex t1 = numbers [i1] * w;
                        numbers [i0] = t0 + t1;
                        numbers [i1] = t0 - t1;
                    }
                    w *= wLev;
                }
            }
            // Only the inverse divides by the length, so FFT(x, false) followed by FFT(x, true)
            // gives back x.
            if (isInverseTransform)
            {
                for (int j = 0; j < numbers.Length; j++)
                {
                    numbers [j] /= numbers.Length;
                }
            }
        }

        /// <summary>
        /// Evaluates X[k] = Σ x[n]·exp(−2πi·n·(start + k·span/N)) for k = 0..N−1, so start and span
        /// are in cycles per sample; start 0 with span 1 is the ordinary N-point DFT. The identity
        /// nk = (n² + k² − (k−n)²)/2 turns the sum into a convolution of y and v, which is done
        /// with FFTs of length L.
        /// </summary>
        public static Complex[] CZT(double start, double span, IReadOnlyList<Complex> data, bool isInverseTransform)
        {
            var x = data;
            int N = x.Count;
            // L is the smallest power of two ≥ 2N−1, so the circular convolution does not wrap
            // outputs onto each other. For N = 5, 2N−1 = 9 and L = 16.
            int L = (int)Math.Pow(2, Math.Ceiling(Math.Log(2 * N - 1, 2)));
            Complex A = Complex.Exp(Complex.ImaginaryOne * 2 * Math.PI * start);
            Complex W = Complex.Conjugate(Complex.Exp(Complex.ImaginaryOne * 2 * Math.PI * span / N));
            Func<int, Complex> A_Pow_MinusN = n => Complex.Pow(A, -n);
            Func<int, Complex> W_Pow_HalfNSquared = n => Complex.Pow(W, (double)n * n / 2.0);
            Func<int, Complex> MakeY = n => {
                if (n >= N)
                {
                    return 0;
                }

                // For the inverse, the input and output are conjugated and the output is divided
                // by N, which flips the exponent's sign; start 0 with span 1 then gives the
                // ordinary inverse DFT.
                return (isInverseTransform ? Complex.Conjugate(x[n]) : x[n])
                    * A_Pow_MinusN(n) * W_Pow_HalfNSquared(n);
            };
            // v holds W^(−m²/2) for lags m = 0..N−1 at the front and for lags −(N−1)..−1 wrapped
            // to the end. With L = 8 and N = 4, indices 5, 6 and 7 hold lags 3, 2 and 1, and index
            // 4 stays 0.
            Func<int, Complex> MakeV = n => {
                if (n < N)
                {
                    return Complex.Pow(W, -((double)n * n) / 2.0);
                } else if (L - N < n && n < L)
                {
                    return Complex.Pow(W, -Complex.Pow(L - n, 2) / 2.0);
                }

                return 0;
            };

            var YSequence = Enumerable.Range(0, L).Select(MakeY);
            Complex[] Y = YSequence.ToArray();
            FFT(Y, false);
            var VSequence = Enumerable.Range(0, L).Select(MakeV);
            Complex[] V = VSequence.ToArray();
            FFT(V, false);
            // Multiplying the two spectra point by point and inverse-transforming gives their
            // circular convolution. Only the first N points are kept, and each is multiplied by
            // W^(k²/2) to finish the chirp.
            Func<int, Complex> MakeInvFFTData = n => Y[n] * V[n];
            Complex[] invFFTData = Enumerable.Range(0, L).Select(MakeInvFFTData).ToArray();
            FFT(invFFTData, true);
            Complex[] result = new Complex[N];
            for (int i = 0; i < N; i++)
            {
                result [i] = invFFTData [i] * W_Pow_HalfNSquared(i);
            }
            if (isInverseTransform)
            {
                for (int i = 0; i < N; i++)
                {
                    result [i] = Complex.Conjugate(result [i]) / N;
                }
            }
            return result;
        }

        /// <summary>
        /// Window value at sample n of M = dataLength: a0 − a1·cos(2πn/(M−1)) + a2·cos(4πn/(M−1)) +
        /// a3·cos(6πn/(M−1)). Minimum gives 0.54348 − 0.45652 = 0.08696 at both ends and 1.0 in the
        /// middle; None gives 1 everywhere.
        /// </summary>
        static double SmoothingFactor(DataSetMetadata.DTFParameterData.SmoothingSettings smoothing, int n, int dataLength)
        {
            return smoothing.a0
            - smoothing.a1 * Math.Cos(2.0 * Math.PI * n / (dataLength - 1))
            + smoothing.a2 * Math.Cos(4.0 * Math.PI * n / (dataLength - 1))
            + smoothing.a3 * Math.Cos(6.0 * Math.PI * n / (dataLength - 1));
        }

        static IEnumerable<Complex> ApplySmoothing(DataSetMetadata.DTFParameterData.SmoothingSettings smoothing, IReadOnlyList<Complex> data)
        {
            // Scales only the magnitude and keeps each sample's phase. The sequence is lazy, so
            // ComputeDtf materializes it with ToList before the transform.
            return data.Select((value, n) => Complex.FromPolarCoordinates(value.Magnitude * SmoothingFactor(smoothing, n, data.Count), value.Phase));
        }

        public static IEnumerable<double> ComputeDtf(DataSetMetadata.DTFParameterData dtfParameters, double startF, double stopF, IReadOnlyList<Complex> data)
        {
            double deltaF = stopF - startF;
            // The transform below steps its arc in data.Count parts, so point i lies i of these
            // steps past StartDistance, as GraphDataDistance places it.
            double dMetersPerPoint = (dtfParameters.StopDistance - dtfParameters.StartDistance) / data.Count;
            double dBLossPerPoint = dMetersPerPoint * dtfParameters.LossPerMeter;
            double dBLoss = dtfParameters.StartDistance * dtfParameters.LossPerMeter;
            // A distance d lies at fraction d / maximumDistance of a full turn of the unit circle,
            // so chirpA and chirpSpan become the CZT start and span.
            double maximumDistance = DataSetMetadata.DTFParameterData.CalculateMaximumDistance(dtfParameters.VelocityOfPropagation, deltaF, data.Count);

            double chirpA, chirpSpan;
            // Equal start and stop frequencies give a maximum distance of 0, which would divide by
            // zero here. With start and span both 0, W and A are 1, so every output is the plain
            // mean of the smoothed samples.
            if (maximumDistance == 0)
            {
                chirpA = 0;
                chirpSpan = 0;
            }
            else
            {
                chirpA = dtfParameters.StartDistance / maximumDistance;
                chirpSpan = (dtfParameters.StopDistance - dtfParameters.StartDistance) / maximumDistance;
            }

            var result = ChirpZTransformation.CZT(chirpA, chirpSpan, ApplySmoothing(dtfParameters.Smoothing, data).ToList(), true);
            // CZT has already run by the time this returns; only this Select is deferred, and it
            // recomputes each point on every enumeration.
            return result.Select((point, i) => {
                // Adds the loss in dB up to point i and converts back to linear. For example,
                // magnitude 0.5 (−6.02 dB) with 6.02 dB of loss becomes 1.0. A zero magnitude
                // stays 0, because −∞ dB plus any finite loss is still −∞.
                var value = 20 * Math.Log10(point.Magnitude) + (dBLoss + i * dBLossPerPoint);
                return Math.Pow(10.0, value / 20);
            });
        }
    }
}
